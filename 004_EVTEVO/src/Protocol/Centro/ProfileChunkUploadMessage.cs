/*
 * Carries one numbered chunk of profile data and a checksum byte, with the same layout as the
 * image chunk message: a short chunk number, a short byte count, the bytes, then the checksum.
 * BuildData and ParseData must keep that order, and changes to any part mark the message dirty.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace EVTEVO.Protocol.Centro
{
	public class ProfileChunkUploadMessage : MessageTypeBase
	{
		// Data members
		short chunkNumber;
		BindingList<byte> dataChunk;
		byte checksum;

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

		public IList<byte> DataChunk { get { return dataChunk; } }

		public byte Checksum
		{
			get { return checksum; }
			set
			{
				if (checksum != value)
				{
					checksum = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ProfileChunkUploadMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)11)
		{
			dataChunk = new BindingList<byte>();
			dataChunk.ListChanged += new ListChangedEventHandler(dataChunk_ListChanged);
		}

		public ProfileChunkUploadMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			stream.Write(chunkNumber);

			// Example: chunk 0 holding two bytes serializes as a short 0, a short 2, the two
			// bytes, then the checksum as stored. Nothing here computes the checksum.
			short size = (short)dataChunk.Count;
			stream.Write(size);

			for (int i = 0; i < size; i++)
				stream.Write(dataChunk[i]);

			stream.Write(checksum);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			// The raw-bytes constructor creates no list, so it is made here. The handler is
			// attached first, so each Add below also sets dirty.
			dataChunk = new BindingList<byte>();
			dataChunk.ListChanged += new ListChangedEventHandler(dataChunk_ListChanged);

			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out chunkNumber);

			short size = 0;

			stream.Read(out size);

			DataChunk.Clear();

			for (int i = 0; i < size; i++)
			{
				byte b;

				stream.Read(out b);

				DataChunk.Add(b);
			}

			stream.Read(out checksum);
		}

		private void dataChunk_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
