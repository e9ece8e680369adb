/*
 * Starts a profile upload by describing the profile rather than carrying its bytes: a force flag,
 * the profile length and checksum, the format version as major, minor and revision, and an
 * alignment byte. All seven fields are fixed-size, so BuildData writes them in declaration order
 * and ParseData reads them back in that same order straight into the fields. Each setter marks the
 * message dirty only when the value actually changes.
 */
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class ProfileUploadStartMessage : MessageTypeBase
	{
		// Data members
		bool forceUpdate;
		/// <summary>
		/// Held as a short, so a declared length above 32767 cannot be expressed.
		/// </summary>
		short profileLength;
		byte profileChecksum;
		byte profileFormatVersionMajor;
		byte profileFormatVersionMinor;
		byte profileFormatVersionRevision;
		/// <summary>
		/// Written last, after the version bytes. This class reads and writes it but gives it no
		/// meaning.
		/// </summary>
		byte alignment;

		public bool ForceUpdate
		{
			get { return forceUpdate; }
			set
			{
				if (forceUpdate != value)
				{
					forceUpdate = value;
					dirty = true;
				}
			}
		}

		public short ProfileLength
		{
			get { return profileLength; }
			set
			{
				if (profileLength != value)
				{
					profileLength = value;
					dirty = true;
				}
			}
		}

		public byte ProfileChecksum
		{
			get { return profileChecksum; }
			set
			{
				if (profileChecksum != value)
				{
					profileChecksum = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionMajor
		{
			get { return profileFormatVersionMajor; }
			set
			{
				if (profileFormatVersionMajor != value)
				{
					profileFormatVersionMajor = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionMinor
		{
			get { return profileFormatVersionMinor; }
			set
			{
				if (profileFormatVersionMinor != value)
				{
					profileFormatVersionMinor = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionRevision
		{
			get { return profileFormatVersionRevision; }
			set
			{
				if (profileFormatVersionRevision != value)
				{
					profileFormatVersionRevision = value;
					dirty = true;
				}
			}
		}

		public byte Alignment
		{
			get { return alignment; }
			set
			{
				if (alignment != value)
				{
					alignment = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ProfileUploadStartMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)9)
		{
		}

		public ProfileUploadStartMessage(IList<byte> data)
			: base(data)
		{
		}


		// Overridable functions
		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			// Unlike ImageUploadStartMessage, the force flag here is a bool, so its wire form
			// depends on how ProtocolStream writes a bool.
			stream.Write(forceUpdate);
			stream.Write(profileLength);
			stream.Write(profileChecksum);
			stream.Write(profileFormatVersionMajor);
			stream.Write(profileFormatVersionMinor);
			stream.Write(profileFormatVersionRevision);
			stream.Write(alignment);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// The reads must stay in exactly the same order as the writes in BuildData.
			stream.Read(out forceUpdate);
			stream.Read(out profileLength);
			stream.Read(out profileChecksum);
			stream.Read(out profileFormatVersionMajor);
			stream.Read(out profileFormatVersionMinor);
			stream.Read(out profileFormatVersionRevision);
			stream.Read(out alignment);
		}
	}
}
