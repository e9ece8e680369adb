/*
 * Encodes an input number byte and a boolean mute flag as the body of the message built with the
 * fixed pair 19, 51. Each setter sets dirty only on an actual change. Writing and reading both put
 * the input number first and the flag second.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class InputMuteMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public InputMuteMessage(Classes messageClass) : base(messageClass, 19, 51)
		{
		}

		public InputMuteMessage(IList<Byte> data) : base(data)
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

		#region MuteValue

		public bool MuteValue
		{
			get
			{
				return muteValue;
			}
			set
			{
				if (muteValue != value)
				{
					muteValue = value;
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

			// The bool is encoded by the ProtocolStream.Write overload for bool, and ParseData
			// must read it with the matching overload after the byte.
			stream.Write(inputNumber);
			stream.Write(muteValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Fields are set directly, not through the properties, so a parsed message is not
			// marked dirty here.
			stream.Read(out inputNumber);
			stream.Read(out muteValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte inputNumber;
		private bool muteValue;
		#endregion
		#endregion
	}
}
