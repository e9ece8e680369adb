/*
 * Pairs a device Guid with a success flag under the UnregisterDeviceStatus type code. The setters
 * set dirty only when a value changes. BuildData writes the Guid and then the bool, and ParseData
 * reads them in that same order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Device
{
	public class UnregisterDeviceStatusMessage : MessageTypeBase
	{
		private Guid			deviceID;
		private bool			success;

		#region Properties
		public Guid DeviceID
		{
			get { return deviceID; }
			set
			{
				if(deviceID != value)
				{
					deviceID = value;
					dirty = true;
				}
			}
		}

		public bool Success
		{
			get { return success; }
			set
			{
				if(success != value)
				{
					success = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region Construction
		public UnregisterDeviceStatusMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Device.Service.Number, MessageTypes.UnregisterDeviceStatus)
		{
		}

		public UnregisterDeviceStatusMessage(IList<byte> data) :
			base(data)
		{
		}
		#endregion

		#region Serialization
		protected override void BuildData()
		{
			List<byte> buff = new List<byte>();
			ProtocolStream stream = new ProtocolStream(buff);

			// Guid first, bool second; changing this order would break any reader that parses with
			// ParseData's order.
			stream.Write(deviceID);
			stream.Write(success);

			SetData(buff);
		}

		protected override void ParseData()
		{
			// Fills the fields directly rather than through the setters, so reading a message does
			// not mark it dirty.
			ProtocolStream stream = new ProtocolStream(data);
			
			stream.Read(out deviceID);
			stream.Read(out success);
		}
		#endregion
	}
}
