using System.Collections.Generic;

namespace EVTEVO.Protocol.Discovery
{
	public class AnybodyOutThereMessage : MessageTypeBase
	{
		/// <summary>
		/// The trailing 1 is passed straight to the base constructor. This message has no payload,
		/// which is why BuildData and ParseData do nothing.
		/// </summary>
		public AnybodyOutThereMessage(Classes messageClass)
			: base(messageClass, ((byte)EVTEVO.Protocol.Discovery.ProtocolMessages.AnybodyOutThere), 1)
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
