/*
 * Carries a buzzer index and an on/off flag for the RecordLight service. BuildData turns the two
 * fields into payload bytes through ProtocolStream, and ParseData reads them back.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class ActivateBuzzerMessage : MessageTypeBase {
    private byte buzzerIndex;
    private bool on;
    public byte BuzzerIndex {
      get {
        return buzzerIndex;
      }
      set {
        // A real change sets the inherited dirty flag; assigning the current value leaves it
        // untouched.
        if(buzzerIndex != value) {
          buzzerIndex = value;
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
    public ActivateBuzzerMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.ActivateBuzzer) {
    }
    public ActivateBuzzerMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The index is written before the flag, and ParseData reads them in the same order, so both
      // methods must change together.
      stream.Write(buzzerIndex);
      stream.Write(on);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out buzzerIndex);
      stream.Read(out on);
    }
  }
}
