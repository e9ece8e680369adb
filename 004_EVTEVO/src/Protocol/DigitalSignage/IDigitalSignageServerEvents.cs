/*
 * Declares the two signage Command events a server handles, with the same message classes the
 * client receives as Events.
 */
using System;

namespace EVTEVO.Protocol.DigitalSignage
{
    public interface IDigitalSignageServerEvents
    {
        event EventHandler<ProtocolMessageArgs<AlertMessage>> AlertCommandReceived;
        event EventHandler<ProtocolMessageArgs<ClearMessage>> ClearCommandReceived;
    }
}
