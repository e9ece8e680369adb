/*
 * Carries the description of a profile: a length as an Int32, a checksum byte, three format
 * version bytes and a bundle Guid, for the message built with the fixed pair 19, 27. BuildData
 * writes these six values in that order, and ParseData reads them back in the same order directly
 * into the fields, so parsing does not set dirty. Each setter sets dirty only when its value
 * changes. Of the six values, only the length and the Guid are wider than one byte.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileDownloadStartResponseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ProfileDownloadStartResponseMessage(Classes messageClass) : base(messageClass, 19, 27)
		{
		}

		public ProfileDownloadStartResponseMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region ProfileLength

		/// <summary>
		/// The property is declared as int and the field as Int32. These name the same 32-bit
		/// signed type, so no conversion happens.
		/// </summary>
		public int ProfileLength
		{
			get
			{
				return profileLength;
			}
			set
			{
				if (profileLength != value)
				{
					profileLength = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region ProfileChecksum

		/// <summary>
		/// A single byte. The code only stores it and does not compute or check it against any
		/// profile data.
		/// </summary>
		public Byte ProfileChecksum
		{
			get
			{
				return profileChecksum;
			}
			set
			{
				if (profileChecksum != value)
				{
					profileChecksum = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region ProfileFormatVersionMajor

		/// <summary>
		/// Major, minor and revision are three separate bytes, and they are written in that order
		/// after the checksum.
		/// </summary>
		public Byte ProfileFormatVersionMajor
		{
			get
			{
				return profileFormatVersionMajor;
			}
			set
			{
				if (profileFormatVersionMajor != value)
				{
					profileFormatVersionMajor = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region ProfileFormatVersionMinor

		public Byte ProfileFormatVersionMinor
		{
			get
			{
				return profileFormatVersionMinor;
			}
			set
			{
				if (profileFormatVersionMinor != value)
				{
					profileFormatVersionMinor = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region ProfileFormatVersionRevision

		public Byte ProfileFormatVersionRevision
		{
			get
			{
				return profileFormatVersionRevision;
			}
			set
			{
				if (profileFormatVersionRevision != value)
				{
					profileFormatVersionRevision = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region BundleID

		/// <summary>
		/// Guid equality compares the whole value, so dirty is set only when the new ID differs
		/// from the stored one.
		/// </summary>
		public Guid BundleID
		{
			get
			{
				return bundleID;
			}
			set
			{
				if (bundleID != value)
				{
					bundleID = value;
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

			// The length leads the body. A reader must decode the Int32 first, then the checksum,
			// then major, minor and revision, and the Guid last.
			stream.Write(profileLength);
			stream.Write(profileChecksum);
			stream.Write(profileFormatVersionMajor);
			stream.Write(profileFormatVersionMinor);
			stream.Write(profileFormatVersionRevision);
			// How the Guid's bytes are laid out is decided by ProtocolStream.Write. ParseData's
			// matching Read must use the same layout.
			stream.Write(bundleID);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Values go straight into the fields in the order BuildData wrote them, bypassing the
			// setters.
			stream.Read(out profileLength);
			stream.Read(out profileChecksum);
			stream.Read(out profileFormatVersionMajor);
			stream.Read(out profileFormatVersionMinor);
			stream.Read(out profileFormatVersionRevision);
			stream.Read(out bundleID);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Int32 profileLength;
		private Byte profileChecksum;
		private Byte profileFormatVersionMajor;
		private Byte profileFormatVersionMinor;
		private Byte profileFormatVersionRevision;
		private Guid bundleID;
		#endregion
		#endregion
	}
}
