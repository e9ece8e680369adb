/*
 * Stores an output number and a gain value, both bytes, as the body of the message built with the
 * fixed pair 19, 53. Setting either property to a new value sets dirty. The output number is
 * written and read first, and the gain second.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class PAOutputGainMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public PAOutputGainMessage(Classes messageClass) : base(messageClass, 19, 53)
		{
		}

		public PAOutputGainMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region OutputNumber

		public Byte OutputNumber
		{
			get
			{
				return outputNumber;
			}
			set
			{
				if (outputNumber != value)
				{
					outputNumber = value;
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

			// If this order changes, ParseData must change with it, or the output number and gain
			// would trade places after a round trip.
			stream.Write(outputNumber);
			stream.Write(gainValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The fields are filled directly, so parsing does not set dirty.
			stream.Read(out outputNumber);
			stream.Read(out gainValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte outputNumber;
		private Byte gainValue;
		#endregion
		#endregion
	}
}
