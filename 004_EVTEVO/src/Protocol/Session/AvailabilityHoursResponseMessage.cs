/*
 * Carries the availability start and end strings for the session service. Each setter sets the
 * inherited dirty flag only when the value changes. BuildData writes start and then end into a
 * fresh byte list handed to SetData, and ParseData reads them back from the received data.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class AvailabilityHoursResponseMessage : MessageTypeBase
	{
		private string availabilityStart = "";
		private string availabilityEnd = "";

		public string AvailabilityStart
		{
			get { return availabilityStart; }
			set
			{
				if (availabilityStart != value)
				{
					availabilityStart = value;
					dirty = true;
				}
			}
		}

		public string AvailabilityEnd
		{
			get { return availabilityEnd; }
			set
			{
				if (availabilityEnd != value)
				{
					availabilityEnd = value;
					dirty = true;
				}
			}
		}

		public AvailabilityHoursResponseMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.AvailabilityHoursResponse)
		{ }

		public AvailabilityHoursResponseMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(availabilityStart);
			stream.Write(availabilityEnd);
			SetData(data);
		}

		protected override void ParseData()
		{
			// The order must match BuildData, start before end; reading them the other way round
			// would swap the two values.
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(out availabilityStart);
			stream.Read(out availabilityEnd);
		}
	}
}
