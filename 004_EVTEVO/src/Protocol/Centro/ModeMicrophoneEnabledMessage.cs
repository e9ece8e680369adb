/*
 * Carries a system-mode flag, a mode number, a microphone number and an enabled flag in the body
 * of the message built with the fixed pair 19, 62. BuildData writes them in that order, and
 * ParseData reads them back in that order into the fields. A setter sets dirty only on a real
 * change.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ModeMicrophoneEnabledMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ModeMicrophoneEnabledMessage(Classes messageClass) : base(messageClass, 19, 62)
		{
		}

		public ModeMicrophoneEnabledMessage(IList<Byte> data) : base(data)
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

		#region IsEnabled

		/// <summary>
		/// The second bool in the body. It sits last, after the two bytes, so its position depends
		/// on the three fields before it.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				if (isEnabled != value)
				{
					isEnabled = value;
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

			// Two bools surround the two bytes here: flag, mode, microphone, enabled. ParseData
			// must decode the same sequence with the matching overloads.
			stream.Write(isSystemMode);
			stream.Write(modeNumber);
			stream.Write(microphoneNumber);
			stream.Write(isEnabled);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Filling the fields directly skips the setters, so a parsed message is not marked
			// dirty by this method.
			stream.Read(out isSystemMode);
			stream.Read(out modeNumber);
			stream.Read(out microphoneNumber);
			stream.Read(out isEnabled);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private bool isSystemMode;
		private Byte modeNumber;
		private Byte microphoneNumber;
		private bool isEnabled;
		#endregion
		#endregion
	}
}
