/*
 * Carries a system-mode flag, a mode number, a microphone number and a camera shot byte as the
 * body of the message built with the fixed pair 19, 63. BuildData writes the four values in that
 * order, and ParseData reads them back in the same order straight into the fields. Each property
 * setter sets dirty only when its value differs from the stored one.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ModeMicrophoneCameraMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ModeMicrophoneCameraMessage(Classes messageClass) : base(messageClass, 19, 63)
		{
		}

		public ModeMicrophoneCameraMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region IsSystemMode

		/// <summary>
		/// A bool, unlike the three byte fields. It is encoded through ProtocolStream's bool
		/// overload, which both BuildData and ParseData must use.
		/// </summary>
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

		#region CameraShot

		public Byte CameraShot
		{
			get
			{
				return cameraShot;
			}
			set
			{
				if (cameraShot != value)
				{
					cameraShot = value;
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

			// The flag is written first, so a reader has to decode a bool before the three bytes.
			// Reordering these writes requires the same change in ParseData, or mode, microphone
			// and shot would be read into the wrong fields.
			stream.Write(isSystemMode);
			stream.Write(modeNumber);
			stream.Write(microphoneNumber);
			stream.Write(cameraShot);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// ParseData assigns the fields directly instead of going through the setters, so
			// parsing does not set dirty.
			stream.Read(out isSystemMode);
			stream.Read(out modeNumber);
			stream.Read(out microphoneNumber);
			stream.Read(out cameraShot);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private bool isSystemMode;
		private Byte modeNumber;
		private Byte microphoneNumber;
		private Byte cameraShot;
		#endregion
		#endregion
	}
}
