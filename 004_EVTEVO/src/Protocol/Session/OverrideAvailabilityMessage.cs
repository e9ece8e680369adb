/*
 * Session-service command of type 14 that carries no payload. Its empty BuildData and ParseData
 * leave only the service and type numbers to identify it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class OverrideAvailabilityMessage : MessageTypeBase
	{
		public OverrideAvailabilityMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.OverrideAvailability)
		{ }

		public OverrideAvailabilityMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
