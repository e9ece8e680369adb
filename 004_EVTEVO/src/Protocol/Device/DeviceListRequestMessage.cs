/*
 * Device list request made of the header alone: it has no fields, so BuildData and ParseData have
 * nothing to write or read.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Device
{
	public class DeviceListRequestMessage : MessageTypeBase
	{
		public DeviceListRequestMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Device.Service.Number, MessageTypes.DeviceListRequest)
		{
		}

		public DeviceListRequestMessage(IList<byte> data) :
			base(data)
		{
		}

		protected override void BuildData()
		{
		}

		protected override void ParseData()
		{
		}
	}
}
