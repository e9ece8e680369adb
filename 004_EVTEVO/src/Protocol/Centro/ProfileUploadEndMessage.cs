/*
 * End marker for a profile upload with no payload: BuildData writes nothing and never calls
 * SetData, and ParseData returns at once.
 */
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class ProfileUploadEndMessage : MessageTypeBase
	{
		public ProfileUploadEndMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)13)
		{
		}

		public ProfileUploadEndMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
		}

		protected override void ParseData()
		{
			return;
		}
	}
}
