/*
 * Session-service command of type 15 with no payload. BuildData and ParseData are empty, so only
 * its service and type numbers identify it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class SuppressAvailabilityWarningsMessage : MessageTypeBase
	{
		public SuppressAvailabilityWarningsMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.SuppressAvailabilityWarnings)
		{ }

		public SuppressAvailabilityWarningsMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{ }

		protected override void ParseData()
		{ }
	}
}
