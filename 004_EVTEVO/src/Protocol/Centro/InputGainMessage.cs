/*
 * Stores an input number and a gain value, both bytes, as the body of the message built with the
 * fixed pair 19, 50. Changing either property to a new value sets dirty. The two bytes are written
 * and read input number first.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputGainMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputGainMessage(Classes messageClass) : base(messageClass, 19, 50)
		{
		}

		public InputGainMessage(IList<Byte> data) : base(data)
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

		#region GainValue

		public Byte GainValue
		{
			get
			{
				return gainValue;
			}
			set
			{
				if (gainValue != value)
				{
					gainValue = value;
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

			// The input number must come first, because ParseData reads the first byte into
			// inputNumber and the second into gainValue.
			stream.Write(inputNumber);
			stream.Write(gainValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Direct field assignment bypasses the setters, so a parsed message is not marked
			// dirty by this method.
			stream.Read(out inputNumber);
			stream.Read(out gainValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private Byte gainValue;
		#endregion
		#endregion
	}
}
