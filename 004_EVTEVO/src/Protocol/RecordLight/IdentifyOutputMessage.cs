/*
 * Carries one output index byte, set through OutputIndex and moved to and from the payload by
 * BuildData and ParseData.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class IdentifyOutputMessage : MessageTypeBase {
    private byte outputIndex;
    public byte OutputIndex {
      get {
        return outputIndex;
      }
      set {
        // Only a changed value sets dirty.
        if(outputIndex != value) {
          outputIndex = value;
          dirty = true;
        }
      }
    }
    public IdentifyOutputMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.IdentifyOutput) {
    }
    public IdentifyOutputMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // This single byte is the entire payload, and ParseData reads it back from the same
      // position.
      stream.Write(outputIndex);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out outputIndex);
    }
  }
}
