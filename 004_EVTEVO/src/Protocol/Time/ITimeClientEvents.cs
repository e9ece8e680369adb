/*
 * Declares two events sharing TimeMessage, one for time responses and one for time events.
 */
using System;

namespace EVTEVO.Protocol.Time
{
    public interface ITimeClientEvents
    {
        event EventHandler<ProtocolMessageArgs<TimeMessage>> TimeResponseReceived;
        event EventHandler<ProtocolMessageArgs<TimeMessage>> TimeEventReceived;

    }
}
