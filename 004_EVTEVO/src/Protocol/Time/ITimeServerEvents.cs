/*
 * Declares the single event raised when a RequestTimeMessage arrives.
 */
using System;

namespace EVTEVO.Protocol.Time
{
    public interface ITimeServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RequestTimeMessage>> RequestTimeRequestReceived;
    }
}
