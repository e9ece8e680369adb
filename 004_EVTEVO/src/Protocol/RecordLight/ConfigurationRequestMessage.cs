/*
 * A RecordLight message with no payload fields: BuildData never calls SetData and ParseData reads
 * nothing. Only the service number and message type set in the constructor distinguish it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class ConfigurationRequestMessage : MessageTypeBase {
    public ConfigurationRequestMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.ConfigurationRequest) {
    }
    public ConfigurationRequestMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
    }
    protected override void ParseData() {
    }
  }
}
