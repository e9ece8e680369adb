/*
 * Declares the device events a server handles, each typed by its message class. Registration and
 * unregistration arrive as Commands, while list and info lookups arrive as Requests whose classes
 * differ from the DeviceListMessage and DeviceInfoMessage the client receives.
 */
using System;

namespace EVTEVO.Protocol.Device
{
    public interface IDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RegisterWithDeviceMessage>> RegisterWithDeviceCommandReceived;
        event EventHandler<ProtocolMessageArgs<RegisterWithLocationMessage>> RegisterWithLocationCommandReceived;
        event EventHandler<ProtocolMessageArgs<UnregisterDeviceMessage>> UnregisterDeviceCommandReceived;
        event EventHandler<ProtocolMessageArgs<DeviceListRequestMessage>> DeviceListRequestReceived;
        event EventHandler<ProtocolMessageArgs<DeviceInfoRequestMessage>> DeviceInfoRequestReceived;
        event EventHandler<ProtocolMessageArgs<RegisterWithDatabaseMessage>> RegisterWithDatabaseCommandReceived;
    }
}
