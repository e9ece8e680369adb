/*
 * Declares the three device-registration events a server handles, each with its own message class:
 * register and unregister requests and a become-new-primary command.
 */
using System;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public interface IDeviceRegistrationServerEvents
    {
        event EventHandler<ProtocolMessageArgs<DeviceRegisterRequestMessage>> DeviceRegisterRequestReceived;
        event EventHandler<ProtocolMessageArgs<BecomeNewPrimaryMessage>> BecomeNewPrimaryCommandReceived;
        event EventHandler<ProtocolMessageArgs<DeviceUnregisterRequestMessage>> DeviceUnregisterRequestReceived;
    }
}
