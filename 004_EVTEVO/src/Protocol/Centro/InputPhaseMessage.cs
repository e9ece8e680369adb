/*
 * Carries an input number byte and a boolean phase flag in the body of the message built with the
 * fixed pair 19, 59. A setter marks the message dirty only when its value changes. Both directions
 * use the order input number, then phase.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputPhaseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputPhaseMessage(Classes messageClass) : base(messageClass, 19, 59)
		{
		}

		public InputPhaseMessage(IList<Byte> data) : base(data)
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

		#region Phase

		public bool Phase
		{
			get
			{
				return phase;
			}
			set
			{
				if (phase != value)
				{
					phase = value;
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

			// ParseData reads the byte first and then the bool, so this write order has to stay as
			// it is.
			stream.Write(inputNumber);
			stream.Write(phase);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Direct field assignment means parsing does not set dirty.
			stream.Read(out inputNumber);
			stream.Read(out phase);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private bool phase;
		#endregion
		#endregion
	}
}
