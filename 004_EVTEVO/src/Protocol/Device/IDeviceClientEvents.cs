/*
 * Declares the device events a client handles, each typed by its message class. Registration and
 * unregistration report back only as Events, and DeviceListMessage backs both a Response and an
 * Event, so a subscriber tracking the list must attach to both.
 */
using System;

namespace EVTEVO.Protocol.Device
{
    public interface IDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RegistrationStatusMessage>> RegistrationStatusEventReceived;
        event EventHandler<ProtocolMessageArgs<UnregisterDeviceStatusMessage>> UnregisterDeviceStatusEventReceived;
        event EventHandler<ProtocolMessageArgs<DeviceListMessage>> DeviceListResponseReceived;
        event EventHandler<ProtocolMessageArgs<DeviceListMessage>> DeviceListEventReceived;
        event EventHandler<ProtocolMessageArgs<DeviceInfoMessage>> DeviceInfoResponseReceived;
        event EventHandler<ProtocolMessageArgs<RegisterWithDatabaseStatusMessage>> RegisterWithDatabaseStatusEventReceived;
    }
}
