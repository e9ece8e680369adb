/*
 * Carries one button event as two bytes, the button number then its status. Each setter sets dirty
 * only when the new value differs from the stored one. BuildData writes both fields into a fresh
 * byte list and passes it to SetData, and ParseData reads them back from data in the same order,
 * straight into the fields.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class ButtonEventMessage : MessageTypeBase
	{
		private byte buttonNumber;
		public byte ButtonNumber
		{
			get { return buttonNumber; }
			set
			{
				if (buttonNumber != value)
				{
					buttonNumber = value;

					dirty = true;
				}
			}
		}

		private byte buttonStatus;
		public byte ButtonStatus
		{
			get { return buttonStatus; }
			set
			{
				if (buttonStatus != value)
				{
					buttonStatus = value;

					dirty = true;
				}
			}
		}

		public ButtonEventMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.ButtonEvent) {}

		public ButtonEventMessage(IList<byte> data) : base(data) {}

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream ps = new ProtocolStream(data);

			ps.Write(buttonNumber);
			ps.Write(buttonStatus);	

			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream ps = new ProtocolStream(data);

			ps.Read(out buttonNumber);
			ps.Read(out buttonStatus);	
		}
	}
}
