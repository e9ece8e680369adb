/*
 * Carries a chunk number and a result byte for a profile chunk, serialized as a short followed by
 * a byte. ParseData reads both straight into the fields, so the setters that mark dirty are
 * bypassed.
 */
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class ProfileChunkUploadResponseMessage : MessageTypeBase
	{
		// Data members
		short chunkNumber;
		byte result;

		public short ChunkNumber
		{
			get { return chunkNumber; }
			set
			{
				if (chunkNumber != value)
				{
					chunkNumber = value;
					dirty = true;
				}
			}
		}

		public byte Result
		{
			get { return result; }
			set
			{
				if (result != value)
				{
					result = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ProfileChunkUploadResponseMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)12)
		{
		}

		public ProfileChunkUploadResponseMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			// Keep this order in step with ParseData: the short chunk number first, then the
			// result byte.
			stream.Write(chunkNumber);
			stream.Write(result);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out chunkNumber);
			stream.Read(out result);
		}
	}
}
