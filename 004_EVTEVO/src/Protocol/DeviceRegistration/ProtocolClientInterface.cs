/*
 * Declares the device-registration events a client handles, plus the numeric reasons that go with
 * a denial.
 */
using System;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public interface IDeviceRegistrationClientEvents
    {
        event EventHandler<ProtocolMessageArgs<DeviceRegistrationAcceptedMessage>> DeviceRegistrationAcceptedResponseReceived;
        event EventHandler<ProtocolMessageArgs<ConnectToPrimaryMessage>> ConnectToPrimaryResponseReceived;
        /// <summary>
        /// ConnectToPrimaryMessage reaches the client either as a Response or as an Event, so both
        /// need a handler.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ConnectToPrimaryMessage>> ConnectToPrimaryEventReceived;
        event EventHandler<ProtocolMessageArgs<DeviceUnregisterSuccessMessage>> DeviceUnregisterSuccessResponseReceived;
        event EventHandler<ProtocolMessageArgs<ServicesAvailableUpdatedMessage>> ServicesAvailableUpdatedEventReceived;
        event EventHandler<ProtocolMessageArgs<DeviceRegistrationDeniedMessage>> DeviceRegistrationDeniedResponseReceived;
    }

    /// <summary>
    /// Members are numbered from 1, so default(DeviceRegistrationDeniedReasons), which is 0,
    /// matches no named reason, and casting any other integer yields an unnamed value without an
    /// exception.
    /// </summary>
    public enum DeviceRegistrationDeniedReasons
    {
        NoSuchDevice = 1,
        GuestNotAllowed = 2,
    }
}
