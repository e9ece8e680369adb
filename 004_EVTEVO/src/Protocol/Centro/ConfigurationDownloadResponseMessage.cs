/*
 * Converts a variable-length list of configuration bytes to and from a message body, for the
 * message built with the fixed pair 19, 20. BuildData writes the byte count as a short and then
 * each byte in list order. ParseData reads that same layout back into a fresh list. Any change to
 * the list, whether made through ConfigurationData or during parsing, raises ListChanged, and the
 * handler sets the dirty flag.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ConfigurationDownloadResponseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ConfigurationDownloadResponseMessage(Classes messageClass) : base(messageClass, 19, 20)
		{
			// The list is created here so callers can fill ConfigurationData before BuildData
			// runs. The data constructor below does not create it; ParseData does.
			configurationData = new BindingList<Byte>();
			configurationData.ListChanged += new ListChangedEventHandler(configurationData_ListChanged);
		}

		public ConfigurationDownloadResponseMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region ConfigurationData

		/// <summary>
		/// Returns the live list, not a copy, so edits made through it reach
		/// configurationData_ListChanged and mark the message dirty.
		/// </summary>
		public IList<Byte> ConfigurationData
		{
			get
			{
				return configurationData;
			}
		}
		#endregion


		#endregion

		#region Protected Members

		protected override void BuildData()
		{
			List<Byte> dataBuffer = new List<Byte>();
			ProtocolStream stream = new ProtocolStream(dataBuffer);

			// Example: a list holding three bytes produces the short 3 followed by those three
			// bytes, in list order.
			short length = (short)configurationData.Count;
			stream.Write(length);

			for (int count = 0; count < length; ++count)
			{
				stream.Write(configurationData[count]);
			}

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			// A new list replaces any earlier one. Its handler is attached before the Clear and
			// Add calls below, so those calls also set dirty.
			configurationData = new BindingList<Byte>();
			configurationData.ListChanged += new ListChangedEventHandler(configurationData_ListChanged);
			ProtocolStream stream = new ProtocolStream(data);
			short length = 0;
			stream.Read(out length);

		    ConfigurationData.Clear();

			for (int count = 0; count < length; ++count)
			{
				// This local has the same name as the field and hides it inside the loop. The Add
				// goes through the property, which returns the list created at the top of the
				// method.
				Byte configurationData;
				stream.Read(out configurationData);
				ConfigurationData.Add(configurationData);
			}
		}
		#endregion

		#region Private Members

		#region Event Handlers

		private void configurationData_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
		#endregion

		#region Member Variables

		private BindingList<Byte> configurationData;
		#endregion
		#endregion
	}
}
