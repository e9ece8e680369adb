/*
 * Carries a block of configuration bytes and a checksum byte. BuildData writes a short length, the
 * bytes in order, then the checksum, and ParseData reads the same three parts back in that order,
 * so the two methods must change together. Changing the checksum or editing the byte list marks
 * the message dirty.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace EVTEVO.Protocol.Centro
{
	public class ConfigurationUploadMessage : MessageTypeBase
	{
		// Data members
		BindingList<byte> configurationData;
		byte configurationChecksum;

		/// <summary>
		/// The list has no setter, so callers edit it in place; the ListChanged hook is what turns
		/// those edits into a dirty flag.
		/// </summary>
		public IList<byte> ConfigurationData { get { return configurationData; } }

		public byte ConfigurationChecksum
		{
			get { return configurationChecksum; }
			set
			{
				if (configurationChecksum != value)
				{
					configurationChecksum = value;
					dirty = true;
				}
			}
		}


		// Construction
		public ConfigurationUploadMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)17)
		{
			configurationData = new BindingList<byte>();
			configurationData.ListChanged += new ListChangedEventHandler(configurationData_ListChanged);
		}

		/// <summary>
		/// Creates no list itself, so an instance made from raw bytes has its list only once
		/// ParseData runs.
		/// </summary>
		public ConfigurationUploadMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			// Write length
			short length = (short)configurationData.Count;
			// Example: bytes 0x0A, 0x0B with checksum 0x05 serialize as a short 2, then 0x0A,
			// 0x0B, then 0x05. The checksum is written as stored, and nothing here computes it
			// from the data.
			stream.Write(length);

			// Write data
			for (int i = 0; i < length; i++)
				stream.Write(configurationData[i]);

			// Write checksum
			stream.Write(configurationChecksum);

			// Commit changes
			SetData(dataList);
		}

		protected override void ParseData()
		{
			configurationData = new BindingList<byte>();
			// The handler is attached before the bytes are added, so each Add below fires
			// ListChanged and sets dirty during parsing as well.
			configurationData.ListChanged += new ListChangedEventHandler(configurationData_ListChanged);

			ProtocolStream stream = new ProtocolStream(data);

			short length = 0;

			// Read length
			stream.Read(out length);

			// Read data
			ConfigurationData.Clear();

			for (int i = 0; i < length; i++)
			{
				byte b;

				stream.Read(out b);

				ConfigurationData.Add(b);
			}

			// Read checksum
			stream.Read(out configurationChecksum);
		}

		private void configurationData_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
