/*
 * Session-service request of type 1 with no payload. Its build and parse steps are empty, so the
 * type number alone conveys it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class StatusRequestMessage : MessageTypeBase
	{
		public StatusRequestMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.StatusRequest)
		{ }

		public StatusRequestMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
