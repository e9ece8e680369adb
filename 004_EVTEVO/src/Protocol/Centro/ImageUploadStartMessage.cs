/*
 * Starts an image upload with a force-update byte and a variable-length file header. The payload
 * is the force byte, a short header length, then the header bytes, with no trailing checksum, and
 * ParseData reads the same sequence. Changing ForceUpdate or editing the header list marks the
 * message dirty.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace EVTEVO.Protocol.Centro
{
	public class ImageUploadStartMessage : MessageTypeBase
	{
		// Data members
		byte forceUpdate;
		BindingList<byte> fileHeader;

		public byte ForceUpdate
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

		public IList<byte> FileHeader { get { return fileHeader; } }


		// Construction
		public ImageUploadStartMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)3)
		{
			fileHeader = new BindingList<byte>();
			fileHeader.ListChanged += new ListChangedEventHandler(fileHeader_ListChanged);
		}

		public ImageUploadStartMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			// Write data to the stream
			stream.Write(forceUpdate);

			// Example: ForceUpdate 1 with a three-byte header gives the byte 1, a short 3, then
			// the three header bytes.
			short size = (short)fileHeader.Count;
			stream.Write(size);

			for (int i = 0; i < size; i++)
				stream.Write(fileHeader[i]);

			// Commit changes
			SetData(dataList);
		}

		protected override void ParseData()
		{
			// The list is built here because the raw-bytes constructor does not build one. The
			// handler is attached before the adds, so parsing sets dirty as well.
			fileHeader = new BindingList<byte>();
			fileHeader.ListChanged += new ListChangedEventHandler(fileHeader_ListChanged);

			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out forceUpdate);

			short size = 0;

			stream.Read(out size);

			FileHeader.Clear();

			for (int i = 0; i < size; i++)
			{
				byte b;

				stream.Read(out b);

				FileHeader.Add(b);
			}
		}


		private void fileHeader_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
