/*
 * Carries a system-mode flag, a mode number, a microphone number and a gain byte in the body of
 * the message built with the fixed pair 19, 61. BuildData writes the four values in that order,
 * and ParseData reads them back the same way. Changing any property to a different value sets
 * dirty.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ModeMicrophoneGainMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ModeMicrophoneGainMessage(Classes messageClass) : base(messageClass, 19, 61)
		{
		}

		public ModeMicrophoneGainMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region IsSystemMode

		public bool IsSystemMode
		{
			get
			{
				return isSystemMode;
			}
			set
			{
				if (isSystemMode != value)
				{
					isSystemMode = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region ModeNumber

		public Byte ModeNumber
		{
			get
			{
				return modeNumber;
			}
			set
			{
				if (modeNumber != value)
				{
					modeNumber = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region MicrophoneNumber

		public Byte MicrophoneNumber
		{
			get
			{
				return microphoneNumber;
			}
			set
			{
				if (microphoneNumber != value)
				{
					microphoneNumber = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region Gain

		/// <summary>
		/// The gain is a single byte, so the values it can hold run from 0 to 255.
		/// </summary>
		public Byte Gain
		{
			get
			{
				return gain;
			}
			set
			{
				if (gain != value)
				{
					gain = value;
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

			// Only the leading field is a bool; the three bytes after it must follow in this order
			// for ParseData to assign them correctly.
			stream.Write(isSystemMode);
			stream.Write(modeNumber);
			stream.Write(microphoneNumber);
			stream.Write(gain);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The fields are set directly rather than through the properties, so parsing does not
			// set dirty.
			stream.Read(out isSystemMode);
			stream.Read(out modeNumber);
			stream.Read(out microphoneNumber);
			stream.Read(out gain);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private bool isSystemMode;
		private Byte modeNumber;
		private Byte microphoneNumber;
		private Byte gain;
		#endregion
		#endregion
	}
}
