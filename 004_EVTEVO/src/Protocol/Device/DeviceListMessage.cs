/*
 * Carries the current primary device's Guid and a list of DeviceInfo records. The list is a
 * BindingList whose ListChanged event sets dirty, so edits made through Devices count as changes
 * just as the CurrentPrimary setter does. BuildData writes the Guid, a 16-bit count and then each
 * record, and ParseData reads the same layout back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Device
{
	public class DeviceListMessage : MessageTypeBase
	{
		private Guid				currentPrimary;
		private BindingList<DeviceInfo>	devices;

		#region Properties
		public Guid CurrentPrimary
		{
			get { return currentPrimary; }
			set
			{
				if(currentPrimary != value)
				{
					currentPrimary = value;
					dirty = true;
				}
			}
		}

		public IList<DeviceInfo> Devices
		{
			get { return devices; }
		}
		#endregion

		#region Construction
		public DeviceListMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Device.Service.Number, MessageTypes.DeviceList)
		{
			devices = new BindingList<DeviceInfo>();
			devices.ListChanged += new ListChangedEventHandler(devices_ListChanged);
		}

		/// <summary>
		/// With this constructor devices stays null until ParseData creates it.
		/// </summary>
		public DeviceListMessage(IList<byte> data) :
			base(data)
		{
		}
		#endregion

		#region Serialization
		protected override void BuildData()
		{
			List<byte> buff = new List<byte>();
			ProtocolStream stream = new ProtocolStream(buff);

			stream.Write(currentPrimary);

			// With three devices the payload is the Guid, the short value 3, and then three
			// DeviceInfo records.
			short count = (short)devices.Count;
			stream.Write(count);

			for(int i = 0; i < count; i++)
			{
				stream.Write(Devices[i]);
			}

			SetData(buff);
		}

		protected override void ParseData()
		{
			devices = new BindingList<DeviceInfo>();
			// The handler is attached before the entries are added, so each Add below raises
			// ListChanged and sets dirty.
			devices.ListChanged += new ListChangedEventHandler(devices_ListChanged);

			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out currentPrimary);

			short count = 0;
			stream.Read(out count);

			Devices.Clear();

			for(int i = 0; i < count; i++)
			{
				DeviceInfo info = new DeviceInfo();

				stream.Read(info);
				Devices.Add(info);
			}
		}
		#endregion

		#region Events
		void devices_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
		#endregion
	}
}
