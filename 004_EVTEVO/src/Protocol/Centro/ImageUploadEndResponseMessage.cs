/*
 * Carries the single status byte of the image-upload end response. BuildData writes only that
 * byte, and ParseData reads it straight into the field without using the setter, so parsing does
 * not set dirty here.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ImageUploadEndResponseMessage : MessageTypeBase
	{
		// Data members
		byte status;

		public byte Status
		{
			get { return status; }
			set
			{
				if (status != value)
				{
					status = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ImageUploadEndResponseMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)8)
		{
		}

		public ImageUploadEndResponseMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			stream.Write(status);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out status);
		}
	}
}
