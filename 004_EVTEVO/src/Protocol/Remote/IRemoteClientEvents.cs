/*
 * Declares remote events, each carrying one typed message; ButtonEventReceived is the only one not
 * named as a response.
 */
using System;

namespace EVTEVO.Protocol.Remote
{
    public interface IRemoteClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RemoteInfoMessage>> RemoteInfoResponseReceived;
        event EventHandler<ProtocolMessageArgs<RequestButtonEventsResponseMessage>> RequestButtonEventsResponseReceived;
        event EventHandler<ProtocolMessageArgs<ButtonEventMessage>> ButtonEventReceived;
        event EventHandler<ProtocolMessageArgs<SetIndicatorsResponseMessage>> SetIndicatorsResponseReceived;
    }
}
