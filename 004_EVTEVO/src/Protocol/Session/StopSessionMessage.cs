/*
 * Session-service command of type 5 with no payload. Its empty build and parse steps leave the
 * type number to convey it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class StopSessionMessage : MessageTypeBase
	{
		public StopSessionMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.StopSession)
		{ }

		public StopSessionMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
