/*
 * Declares registration events for incoming requests, one per message type, so a handler
 * subscribes only to the requests it answers.
 */
using System;

namespace EVTEVO.Protocol.Registration
{
    public interface IRegistrationServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RegisterRequestMessage>> RegisterRequestReceived;
        event EventHandler<ProtocolMessageArgs<ClientListRequestMessage>> ClientListRequestReceived;
        event EventHandler<ProtocolMessageArgs<AdditionalServicesMessage>> AdditionalServicesRequestReceived;

        /// <summary>
        /// SystemIPAddressMessage and RemoveServicesMessage are the same types the matching
        /// client-side responses carry, so request and reply share one message shape.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SystemIPAddressMessage>> SystemIPAddressRequestReceived;
        event EventHandler<ProtocolMessageArgs<RemoveServicesMessage>> RemoveServicesRequestReceived;
        event EventHandler<ProtocolMessageArgs<UnregisterRequestMessage>> UnregisterRequestReceived;
        event EventHandler<ProtocolMessageArgs<TestConnectionMessage>> TestConnectionRequestReceived;
    }
}
