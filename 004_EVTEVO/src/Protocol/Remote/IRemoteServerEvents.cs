/*
 * Declares remote events for incoming requests, each passing its typed message in
 * ProtocolMessageArgs.
 */
using System;

namespace EVTEVO.Protocol.Remote
{
    public interface IRemoteServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RequestRemoteInfoMessage>> RequestRemoteInfoRequestReceived;
        event EventHandler<ProtocolMessageArgs<RequestRemoteCapabilitiesMessage>> RequestRemoteCapabilitiesRequestReceived;
        /// <summary>
        /// Its payload is RemoteCapabilitiesMessage, while RequestRemoteCapabilitiesRequestReceived
        /// above carries the request-named type; handlers must not confuse the two.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RemoteCapabilitiesMessage>> RemoteCapabilitiesRequestReceived;
        event EventHandler<ProtocolMessageArgs<RequestButtonEventsMessage>> RequestButtonEventsRequestReceived;
        event EventHandler<ProtocolMessageArgs<SetIndicatorsMessage>> SetIndicatorsRequestReceived;
        event EventHandler<ProtocolMessageArgs<KeepAliveMessage>> KeepAliveRequestReceived;
    }
}
