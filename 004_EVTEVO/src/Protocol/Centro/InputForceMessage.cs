/*
 * Packs an input number byte followed by a boolean force flag into the body of the message built
 * with the fixed pair 19, 52. Each setter sets dirty only on a real change. BuildData and
 * ParseData handle the two fields in the same order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputForceMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputForceMessage(Classes messageClass) : base(messageClass, 19, 52)
		{
		}

		public InputForceMessage(IList<Byte> data) : base(data)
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

		#region ForceValue

		public bool ForceValue
		{
			get
			{
				return forceValue;
			}
			set
			{
				if (forceValue != value)
				{
					forceValue = value;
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

			// How the bool is encoded is left to ProtocolStream.Write. ParseData relies on the
			// matching Read overload to decode it, and it expects the input number first.
			stream.Write(inputNumber);
			stream.Write(forceValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The fields are filled directly, not through the setters, so parsing leaves dirty
			// untouched.
			stream.Read(out inputNumber);
			stream.Read(out forceValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private bool forceValue;
		#endregion
		#endregion
	}
}
