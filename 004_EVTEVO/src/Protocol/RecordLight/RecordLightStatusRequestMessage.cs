/*
 * A request with no payload fields: BuildData writes nothing and never calls SetData, and
 * ParseData reads nothing, so the RecordLightStatusRequest type code alone identifies it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightStatusRequestMessage : MessageTypeBase {
    public RecordLightStatusRequestMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightStatusRequest) {
    }
    public RecordLightStatusRequestMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
    }
    protected override void ParseData() {
    }
  }
}
