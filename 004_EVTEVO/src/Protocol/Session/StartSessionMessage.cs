/*
 * Session-service command of type 4 with no payload. Its build and parse steps are empty, so the
 * type number alone conveys it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class StartSessionMessage : MessageTypeBase
	{
		public StartSessionMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.StartSession)
		{ }

		public StartSessionMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
