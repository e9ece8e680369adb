/*
 * Declares registration events, each wrapping one typed message in ProtocolMessageArgs; responses
 * and notices such as client connects and disconnects arrive through separate events.
 */
using System;

namespace EVTEVO.Protocol.Registration
{
    public interface IRegistrationClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RegistrationAcceptedMessage>> RegistrationAcceptedResponseReceived;
        event EventHandler<ProtocolMessageArgs<ClientListMessage>> ClientListResponseReceived;
        /// <summary>
        /// AdditionalServicesMessage is also the payload of the request event in
        /// IRegistrationServerEvents, so one type serves both directions.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<AdditionalServicesMessage>> AdditionalServicesResponseReceived;
        event EventHandler<ProtocolMessageArgs<ClientConnectedMessage>> ClientConnectedEventReceived;
        event EventHandler<ProtocolMessageArgs<ClientDisconnectedMessage>> ClientDisconnectedEventReceived;

        /// <summary>
        /// These three reuse request message types too, except the unregister pair.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SystemIPAddressMessage>> SystemIPAddressResponseReceived;
        event EventHandler<ProtocolMessageArgs<RemoveServicesMessage>> RemoveServicesResponseReceived;
        event EventHandler<ProtocolMessageArgs<UnregisterResponseMessage>> UnregisterResponseReceived;
    }
}
