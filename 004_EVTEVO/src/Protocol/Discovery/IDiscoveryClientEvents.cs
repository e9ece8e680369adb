/*
 * Declares two discovery responses, with IAmHereMessage and IAmHere2Message as distinct classes
 * reaching separate events.
 */
using System;

namespace EVTEVO.Protocol.Discovery
{
    public interface IDiscoveryClientEvents
    {
        event EventHandler<ProtocolMessageArgs<IAmHereMessage>> IAmHereResponseReceived;
        event EventHandler<ProtocolMessageArgs<IAmHere2Message>> IAmHere2ResponseReceived;
    }
}
