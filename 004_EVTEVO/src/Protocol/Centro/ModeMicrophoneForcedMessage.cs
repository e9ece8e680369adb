/*
 * Carries a system-mode flag, a mode number, a microphone number and a forced flag as the body of
 * the message built with the fixed pair 19, 64. BuildData and ParseData process these four values
 * in the same order. Each setter sets dirty only when the value changes.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ModeMicrophoneForcedMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ModeMicrophoneForcedMessage(Classes messageClass) : base(messageClass, 19, 64)
		{
		}

		public ModeMicrophoneForcedMessage(IList<Byte> data) : base(data)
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

		#region IsForced

		/// <summary>
		/// Like IsSystemMode, this is a bool and is encoded through ProtocolStream's bool overload
		/// rather than as one of the byte fields.
		/// </summary>
		public bool IsForced
		{
			get
			{
				return isForced;
			}
			set
			{
				if (isForced != value)
				{
					isForced = value;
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

			// The sequence is bool, byte, byte, bool. ParseData reads exactly this sequence, so
			// the two methods must change together.
			stream.Write(isSystemMode);
			stream.Write(modeNumber);
			stream.Write(microphoneNumber);
			stream.Write(isForced);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Reads go straight into the fields, bypassing the setters, so parsing leaves dirty
			// unchanged.
			stream.Read(out isSystemMode);
			stream.Read(out modeNumber);
			stream.Read(out microphoneNumber);
			stream.Read(out isForced);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private bool isSystemMode;
		private Byte modeNumber;
		private Byte microphoneNumber;
		private bool isForced;
		#endregion
		#endregion
	}
}
