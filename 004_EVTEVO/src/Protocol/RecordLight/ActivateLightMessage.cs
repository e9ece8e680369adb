/*
 * Carries a light index, a color byte and an on/off flag. BuildData writes them to the payload in
 * that fixed order and ParseData reads them back.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class ActivateLightMessage : MessageTypeBase {
    private byte lightIndex;
    private byte color;
    private bool on;
    public byte LightIndex {
      get {
        return lightIndex;
      }
      set {
        // The setter marks dirty only when the stored value differs, the same pattern Color and On
        // use.
        if(lightIndex != value) {
          lightIndex = value;
          dirty = true;
        }
      }
    }
    public byte Color {
      get {
        return color;
      }
      set {
        if(color != value) {
          color = value;
          dirty = true;
        }
      }
    }
    public bool On {
      get {
        return on;
      }
      set {
        if(on != value) {
          on = value;
          dirty = true;
        }
      }
    }
    public ActivateLightMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.ActivateLight) {
    }
    public ActivateLightMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // Index, then color, then flag is the wire layout, and ParseData mirrors it. Reordering
      // either side alone would shift every following field.
      stream.Write(lightIndex);
      stream.Write(color);
      stream.Write(on);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out lightIndex);
      stream.Read(out color);
      stream.Read(out on);
    }
  }
}
