/*
 * Carries an input number and a low-pass byte as the body of the message built with the fixed pair
 * 19, 57. Setting a property to a different value sets dirty. BuildData writes the two bytes input
 * number first, and ParseData reads them in that order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputLowPassMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputLowPassMessage(Classes messageClass) : base(messageClass, 19, 57)
		{
		}

		public InputLowPassMessage(IList<Byte> data) : base(data)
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

		#region LowPass

		public Byte LowPass
		{
			get
			{
				return lowPass;
			}
			set
			{
				if (lowPass != value)
				{
					lowPass = value;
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

			// Any change to this order must be repeated in ParseData, or the two fields would be
			// swapped after a round trip.
			stream.Write(inputNumber);
			stream.Write(lowPass);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The setters are bypassed here, so parsing does not set dirty.
			stream.Read(out inputNumber);
			stream.Read(out lowPass);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private Byte lowPass;
		#endregion
		#endregion
	}
}
