/*
 * Converts a variable-length list of system ID bytes to and from the body of the message built
 * with the fixed pair 19, 25. BuildData writes the count as a short and then each byte. ParseData
 * reads that layout back into a new list. Any change to the list raises ListChanged, and the
 * handler sets dirty.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class SystemIdDownloadResponseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public SystemIdDownloadResponseMessage(Classes messageClass) : base(messageClass, 19, 25)
		{
			// Created here so callers can fill SystemIDData before building. The data constructor
			// does not create it; ParseData does.
			systemIDData = new BindingList<Byte>();
			systemIDData.ListChanged += new ListChangedEventHandler(systemIDData_ListChanged);
		}

		public SystemIdDownloadResponseMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region SystemIDData

		public IList<Byte> SystemIDData
		{
			get
			{
				return systemIDData;
			}
		}
		#endregion


		#endregion

		#region Protected Members

		protected override void BuildData()
		{
			List<Byte> dataBuffer = new List<Byte>();
			ProtocolStream stream = new ProtocolStream(dataBuffer);

			// Example: four ID bytes produce the short 4 followed by those four bytes, in list
			// order.
			short length = (short)systemIDData.Count;
			stream.Write(length);

			for (int count = 0; count < length; ++count)
			{
				stream.Write(systemIDData[count]);
			}

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			// A new list replaces the old one, and its handler is attached before the Clear and
			// Add calls, so those calls set dirty too.
			systemIDData = new BindingList<Byte>();
			systemIDData.ListChanged += new ListChangedEventHandler(systemIDData_ListChanged);
			ProtocolStream stream = new ProtocolStream(data);
			short length = 0;
			stream.Read(out length);

		    SystemIDData.Clear();

			for (int count = 0; count < length; ++count)
			{
				// This local hides the field of the same name inside the loop. The Add goes
				// through the property to the list created above.
				Byte systemIDData;
				stream.Read(out systemIDData);
				SystemIDData.Add(systemIDData);
			}
		}
		#endregion

		#region Private Members

		#region Event Handlers

		private void systemIDData_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
		#endregion

		#region Member Variables

		private BindingList<Byte> systemIDData;
		#endregion
		#endregion
	}
}
