/*
 * Warns about record availability and carries a single end string. The setter sets dirty when the
 * value changes. BuildData writes the string into a new byte list passed to SetData, and ParseData
 * reads it back.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class RecordAvailabilityWarningMessage : MessageTypeBase
	{
		/// <summary>
		/// Starts empty, so a message built without setting it serializes an empty string.
		/// </summary>
		private string availabilityEnd = "";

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

		public RecordAvailabilityWarningMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.RecordAvailabilityWarning)
		{ }

		public RecordAvailabilityWarningMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(availabilityEnd);
			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(out availabilityEnd);
		}
	}
}
