/*
 * Session-service request for availability hours that carries no payload. BuildData and ParseData
 * are empty, so only its service and type numbers identify it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class AvailabilityHoursRequestMessage : MessageTypeBase
	{
		public AvailabilityHoursRequestMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.AvailabilityHoursRequest)
		{ }

		public AvailabilityHoursRequestMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
