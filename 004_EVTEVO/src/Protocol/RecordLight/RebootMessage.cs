/*
 * A RecordLight message without payload fields; BuildData and ParseData are both empty, so the
 * Reboot type code is all it carries.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RebootMessage : MessageTypeBase {
    public RebootMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.Reboot) {
    }
    public RebootMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
    }
    protected override void ParseData() {
    }
  }
}
