/*
 * End marker for an image upload with no payload: BuildData writes nothing and never calls
 * SetData, and ParseData returns at once.
 */
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class ImageUploadEndMessage : MessageTypeBase
	{
		public ImageUploadEndMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)7)
		{
		}

		public ImageUploadEndMessage(IList<byte> data)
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
