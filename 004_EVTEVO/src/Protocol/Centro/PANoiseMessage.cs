/*
 * Carries an output number byte and a boolean noise flag in the body of the message built with the
 * fixed pair 19, 55. A setter marks the message dirty only when its value differs from the stored
 * one. Writing and reading use the same order: output number, then noise flag.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class PANoiseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public PANoiseMessage(Classes messageClass) : base(messageClass, 19, 55)
		{
		}

		public PANoiseMessage(IList<Byte> data) : base(data)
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

		#region NoiseValue

		public bool NoiseValue
		{
			get
			{
				return noiseValue;
			}
			set
			{
				if (noiseValue != value)
				{
					noiseValue = value;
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

			// The byte comes before the bool, and ParseData decodes them in that order with the
			// matching ProtocolStream overloads.
			stream.Write(outputNumber);
			stream.Write(noiseValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The setters are bypassed, so reading a body leaves dirty as it was.
			stream.Read(out outputNumber);
			stream.Read(out noiseValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte outputNumber;
		private bool noiseValue;
		#endregion
		#endregion
	}
}
