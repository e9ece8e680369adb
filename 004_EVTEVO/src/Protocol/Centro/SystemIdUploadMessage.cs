/*
 * Carries a list of system ID bytes followed by a checksum byte in the body of the message built
 * with the fixed pair 19, 22. BuildData writes the count as a short, then the bytes, then the
 * checksum. ParseData reads that same sequence. Changes to the list, and to the checksum through
 * its setter, set dirty.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class SystemIdUploadMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public SystemIdUploadMessage(Classes messageClass) : base(messageClass, 19, 22)
		{
			// Created here so callers can add ID bytes before building. With the data constructor,
			// ParseData creates the list instead.
			systemIdData = new BindingList<Byte>();
			systemIdData.ListChanged += new ListChangedEventHandler(systemIdData_ListChanged);
		}

		public SystemIdUploadMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region SystemIdData

		public IList<Byte> SystemIdData
		{
			get
			{
				return systemIdData;
			}
		}
		#endregion

		#region SystemIdChecksum

		/// <summary>
		/// The checksum is stored as given. Nothing in this class computes it from SystemIdData or
		/// checks it against the list.
		/// </summary>
		public Byte SystemIdChecksum
		{
			get
			{
				return systemIdChecksum;
			}
			set
			{
				if (systemIdChecksum != value)
				{
					systemIdChecksum = value;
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

			short length = (short)systemIdData.Count;
			stream.Write(length);

			for (int count = 0; count < length; ++count)
			{
				stream.Write(systemIdData[count]);
			}

			// The checksum follows the list, so its position depends on the count. With five ID
			// bytes it comes after the length short and those five bytes.
			stream.Write(systemIdChecksum);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			// A fresh list with its handler attached replaces the old one, so the Clear and Add
			// calls below set dirty.
			systemIdData = new BindingList<Byte>();
			systemIdData.ListChanged += new ListChangedEventHandler(systemIdData_ListChanged);
			ProtocolStream stream = new ProtocolStream(data);
			short length = 0;
			stream.Read(out length);

		    SystemIdData.Clear();

			for (int count = 0; count < length; ++count)
			{
				// This local hides the field inside the loop. SystemIdData.Add still reaches the
				// list created at the top of the method.
				Byte systemIdData;
				stream.Read(out systemIdData);
				SystemIdData.Add(systemIdData);
			}
			// Read only after exactly length bytes have been consumed, so the checksum is taken
			// from the position that follows the list.
			stream.Read(out systemIdChecksum);
		}
		#endregion

		#region Private Members

		#region Event Handlers

		private void systemIdData_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
		#endregion

		#region Member Variables

		private BindingList<Byte> systemIdData;
		private Byte systemIdChecksum;
		#endregion
		#endregion
	}
}
