/*
 * A message with no payload fields: BuildData writes nothing and never calls SetData, and
 * ParseData reads nothing, so only the PingRecordLight type code sets it apart.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class PingRecordLightMessage : MessageTypeBase {
    public PingRecordLightMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.PingRecordLight) {
    }
    public PingRecordLightMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
    }
    protected override void ParseData() {
    }
  }
}
