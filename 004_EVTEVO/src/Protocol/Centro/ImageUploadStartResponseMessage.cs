/*
 * Carries the start status byte of the image-upload start response. BuildData writes that single
 * byte, and ParseData reads it back into the field without using the setter, which would otherwise
 * mark the message dirty on a change.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ImageUploadStartResponseMessage : MessageTypeBase
	{
		// Data members
		byte startStatus;

		public byte StartStatus
		{
			get { return startStatus; }
			set
			{
				if (startStatus != value)
				{
					startStatus = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ImageUploadStartResponseMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)4)
		{
		}

		public ImageUploadStartResponseMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			stream.Write(startStatus);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out startStatus);
		}
	}
}
