/*
 * Reply to a set-indicators request holding a single result byte. Assigning an equal value leaves
 * dirty untouched. BuildData emits just that byte through SetData, and ParseData fills the field
 * directly from data without passing through the setter.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class SetIndicatorsResponseMessage : MessageTypeBase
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

		public SetIndicatorsResponseMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.SetIndicatorsResponse) {}

		public SetIndicatorsResponseMessage(IList<byte> data) : base(data) {}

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
