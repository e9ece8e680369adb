/*
 * Carries an input number and a high-pass byte as the body of the message built with the fixed
 * pair 19, 58. Each property setter sets dirty only when the new value differs from the stored
 * one. BuildData and ParseData agree on the order: input number, then high-pass.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputHighPassMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputHighPassMessage(Classes messageClass) : base(messageClass, 19, 58)
		{
		}

		public InputHighPassMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region InputNumber

		public Byte InputNumber
		{
			get
			{
				return inputNumber;
			}
			set
			{
				if (inputNumber != value)
				{
					inputNumber = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region HighPass

		public Byte HighPass
		{
			get
			{
				return highPass;
			}
			set
			{
				if (highPass != value)
				{
					highPass = value;
					dirty = true;
				}
			}
		}
		#endregion


		#endregion

		#region Protected Members

		protected override void BuildData()
		{
			List<Byte> dataBuffer = new List<Byte>();
			ProtocolStream stream = new ProtocolStream(dataBuffer);

			// The input number leads the body; ParseData assumes this order when it splits the
			// body back into inputNumber and highPass.
			stream.Write(inputNumber);
			stream.Write(highPass);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Assigning the fields directly skips the setters, so reading a body leaves dirty as
			// it was.
			stream.Read(out inputNumber);
			stream.Read(out highPass);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private Byte highPass;
		#endregion
		#endregion
	}
}
