/*
 * Carries a location Guid together with one DeviceInfo record. The setters set the inherited dirty
 * flag only when a value really changes. BuildData writes the Guid and then the record into a new
 * buffer and hands it to SetData, and ParseData reads both back from the received bytes in that
 * same order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Device
{
	public class DeviceInfoMessage : MessageTypeBase
	{
		private Guid		locationID;
		private DeviceInfo	deviceInfo;

		#region Properties
		public Guid LocationID
		{
			get { return locationID; }
			set
			{
				if(locationID != value)
				{
					locationID = value;
					dirty = true;
				}
			}
		}

		public DeviceInfo DeviceInfo
		{
			get { return deviceInfo; }
			set
			{
				if(deviceInfo != value)
				{
					deviceInfo = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region Construction
		public DeviceInfoMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Device.Service.Number, MessageTypes.DeviceInfo)
		{
			deviceInfo = new DeviceInfo();
		}

		/// <summary>
		/// With this constructor deviceInfo stays null until ParseData creates it.
		/// </summary>
		public DeviceInfoMessage(IList<byte> data) :
			base(data)
		{
		}
		#endregion

		#region Serialization
		protected override void BuildData()
		{
			List<byte> buff = new List<byte>();
			ProtocolStream stream = new ProtocolStream(buff);

			stream.Write(locationID);

			stream.Write(deviceInfo);

			SetData(buff);
		}

		protected override void ParseData()
		{
			// A fresh DeviceInfo is filled on each parse, so no values from an earlier parse carry
			// over.
			deviceInfo = new DeviceInfo();

			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out locationID);

			stream.Read(deviceInfo);
		}
		#endregion
	}
}
