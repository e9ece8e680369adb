/*
 * Reply to a button-events request carrying one result byte. The setter sets dirty only when the
 * value differs. BuildData serializes that byte alone into a new list passed to SetData, and
 * ParseData reads it straight into the field, so parsing never goes through the setter.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class RequestButtonEventsResponseMessage : MessageTypeBase
	{
		private byte result;
		public byte Result
		{
			get { return result; }
			set
			{
				if (result != value)
				{
					result= value;

					dirty = true;
				}
			}
		}

		public RequestButtonEventsResponseMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.RequestButtonEventsResponse) {}

		public RequestButtonEventsResponseMessage(IList<byte> data) : base(data) {}

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream ps = new ProtocolStream(data);

			ps.Write(result);

			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream ps = new ProtocolStream(data);

			ps.Read(out result);
		}
	}
}
