/*
 * Session-service command of type 6 with no payload. Its build and parse steps are empty, so the
 * type number alone conveys it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class PauseSessionMessage : MessageTypeBase
	{
		public PauseSessionMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.PauseSession)
		{ }

		public PauseSessionMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
