using System.Collections.Generic;

namespace EVTEVO.Protocol.Discovery
{
	public class AnybodyOutThereMessage : MessageTypeBase
	{
		/// <summary>
		/// This message has no payload, which is why BuildData and ParseData do nothing.
		/// </summary>
		public AnybodyOutThereMessage(Classes messageClass)
			: base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.AnybodyOutThere)
		{ }
		public AnybodyOutThereMessage(IList<byte> data)
			: base(data)
		{ }

		protected override void BuildData()
		{ }
		protected override void ParseData()
		{ }
	}
}
