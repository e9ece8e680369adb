/*
 * Encodes an output number byte and a boolean mute flag as the body of the message built with the
 * fixed pair 19, 54. The setters set dirty only on an actual change. BuildData and ParseData both
 * put the output number first.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class PAMuteMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public PAMuteMessage(Classes messageClass) : base(messageClass, 19, 54)
		{
		}

		public PAMuteMessage(IList<Byte> data) : base(data)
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

			// ParseData takes the byte first and the bool second, so this order must be kept on
			// both sides.
			stream.Write(outputNumber);
			stream.Write(muteValue);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Direct assignment to the fields means a parsed message is not marked dirty here.
			stream.Read(out outputNumber);
			stream.Read(out muteValue);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte outputNumber;
		private bool muteValue;
		#endregion
		#endregion
	}
}
