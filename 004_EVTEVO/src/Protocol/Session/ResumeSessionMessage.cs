/*
 * Session-service command of type 7 with no payload. Its build and parse steps are empty, so the
 * type number alone conveys it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class ResumeSessionMessage : MessageTypeBase
	{
		public ResumeSessionMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.ResumeSession)
		{ }

		public ResumeSessionMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
