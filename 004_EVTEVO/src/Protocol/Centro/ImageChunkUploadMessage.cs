/*
 * Carries one numbered chunk of image data and a checksum byte, laid out as a short chunk number,
 * a short byte count, the bytes, then the checksum. BuildData and ParseData share that order.
 * Changing the number or the checksum, or editing the chunk list, marks the message dirty.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace EVTEVO.Protocol.Centro
{
	public class ImageChunkUploadMessage : MessageTypeBase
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
		public ImageChunkUploadMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)5)
		{
			dataChunk = new BindingList<byte>();
			dataChunk.ListChanged += new ListChangedEventHandler(dataChunk_ListChanged);
		}

		public ImageChunkUploadMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			stream.Write(chunkNumber);

			// Example: chunk 3 holding four bytes serializes as a short 3, a short 4, the four
			// bytes, then the checksum as stored.
			short size = (short)dataChunk.Count;
			stream.Write(size);

			for (int i = 0; i < size; i++)
				stream.Write(dataChunk[i]);

			stream.Write(checksum);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			// The raw-bytes constructor creates no list, so it is made here. Each Add below fires
			// ListChanged, so parsing sets dirty as well.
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
