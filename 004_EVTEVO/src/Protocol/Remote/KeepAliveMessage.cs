/*
 * Remote keep-alive message with no payload. BuildData and ParseData do nothing, so only the
 * service number and type given to the base constructor identify it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class KeepAliveMessage : MessageTypeBase
	{
		public KeepAliveMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.KeepAlive) {}

		public KeepAliveMessage(IList<byte> data) : base(data) {}

		protected override void BuildData() { }

		protected override void ParseData() { }
	}
}
