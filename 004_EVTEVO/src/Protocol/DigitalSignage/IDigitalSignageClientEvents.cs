/*
 * Declares the two signage events a client handles, using the same AlertMessage and ClearMessage
 * classes as the server's Command events.
 */
using System;

namespace EVTEVO.Protocol.DigitalSignage
{
    public interface IDigitalSignageClientEvents
    {
        event EventHandler<ProtocolMessageArgs<AlertMessage>> AlertEventReceived;
        event EventHandler<ProtocolMessageArgs<ClearMessage>> ClearEventReceived;
    }
}
