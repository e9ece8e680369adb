/*
 * Pairs an input number with a group number, both bytes, in the body of the message built with the
 * fixed pair 19, 56. A setter sets dirty only when its value changes. The same two-field order is
 * used to write and to read the body.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputGroupMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputGroupMessage(Classes messageClass) : base(messageClass, 19, 56)
		{
		}

		public InputGroupMessage(IList<Byte> data) : base(data)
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

		#region Group

		public Byte Group
		{
			get
			{
				return group;
			}
			set
			{
				if (group != value)
				{
					group = value;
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

			// The order written here is the order ParseData expects; reversing it would swap the
			// input and group on the receiving side.
			stream.Write(inputNumber);
			stream.Write(group);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Values land in the fields directly, so parsing does not set dirty.
			stream.Read(out inputNumber);
			stream.Read(out group);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private Byte group;
		#endregion
		#endregion
	}
}
