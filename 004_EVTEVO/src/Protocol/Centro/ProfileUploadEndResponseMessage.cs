/*
 * Carries the single status byte of the profile-upload end response. BuildData writes only that
 * byte, and ParseData reads it straight into the field, so the setter's change check and dirty
 * marking are skipped.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileUploadEndResponseMessage : MessageTypeBase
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
		public ProfileUploadEndResponseMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)14)
		{
		}

		public ProfileUploadEndResponseMessage(IList<byte> data)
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
