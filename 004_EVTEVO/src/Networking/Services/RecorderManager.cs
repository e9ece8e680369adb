/*
 * Keeps a list of recorder objects built from device lists that arrive on a system connection.
 * Device-service messages go to a message switch, and both its list responses and its unsolicited
 * list events reach the same handler. On each registration the list is emptied, with listeners
 * notified before and after, and a broadcast request refills it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.IO;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;
using EVTEVO.Common;

namespace EVTEVO.Networking.Services
{
	public class RecorderManager
	{
		private SystemConnection connection;
		private List<EventManagerRecorder> recorders;
		private MessageSwitch deviceSwitch;

		public event EventHandler<RecorderEventArgs> RecorderAdded;
		public event EventHandler BeforeClearRecorders;
		public event EventHandler ClearRecorders;

		public RecorderManager(SystemConnection connection)
		{
			this.recorders = new List<EventManagerRecorder>();
			this.connection = connection;
			this.connection.MessageReceived += connection_MessageReceived;
			this.connection.Registered += connection_Registered;

			deviceSwitch = new MessageSwitch();
			deviceSwitch.DeviceListEventReceived += deviceSwitch_DeviceListReceived;
			// Both kinds of device list go to one handler, so a listed device is treated the same
			// whichever way it arrives.
			deviceSwitch.DeviceListResponseReceived += deviceSwitch_DeviceListReceived;
		}

		void connection_Registered(object sender, EventArgs e)
		{
			// Fired while the old recorders are still in the list.
			if (BeforeClearRecorders != null)
				BeforeClearRecorders(this, EventArgs.Empty);

			recorders.Clear();

			if (ClearRecorders != null)
				ClearRecorders(this, EventArgs.Empty);

			// Sent after clearing, so the replies rebuild the list from empty.
			RequestDevices();
		}

		void connection_MessageReceived(object sender, GenericEventArgs<Message> e)
		{
			switch (e.Args.Service)
			{
				case EVTEVO.Protocol.Services.Device:
					deviceSwitch.HandleMessage(sender, e.Args);
					break;
			}
		}

		private void RequestDevices()
		{
			DeviceListRequestMessage request = new DeviceListRequestMessage(Classes.Request);
			request.Destination = Addresses.SystemBroadcast;
			connection.SendMessage(request);
		}

		void deviceSwitch_DeviceListReceived(object sender, ProtocolMessageArgs<DeviceListMessage> e)
		{
			foreach (DeviceInfo device in e.Message.Devices)
			{
				// look for an existing recorder for this device
				var existing = (from r in recorders
								where r.Device.ID == device.ID
								select r);

				// Matching on device ID gives each device at most one recorder, however many lists
				// repeat it.
				if (existing.Count() == 0)
				{
					Guid deviceTypeID = device.DeviceTypeId;
					// Devices of any other type get no recorder.
					if (deviceTypeID == EVTEVO.Common.Guids.DeviceType.DigitalRecorder ||
						deviceTypeID == EVTEVO.Common.Guids.DeviceType.Review)
					{
						EventManagerRecorder r = new EventManagerRecorder(connection, device.ID);
						recorders.Add(r);
						FireAdded(r);
					}
				}
			}
		}

		private void FireAdded(EventManagerRecorder recorder)
		{
			if (RecorderAdded != null)
				RecorderAdded(this, new RecorderEventArgs() { Recorder = recorder });
		}

		/// <summary>
		/// Returns the live list, so changes made by callers change this manager's list.
		/// </summary>
		public List<EventManagerRecorder> Recorders
		{
			get { return recorders; }
		}
	}

	public class RecorderEventArgs : EventArgs
	{
		public EventManagerRecorder Recorder
		{ get; set; }
	}
}
