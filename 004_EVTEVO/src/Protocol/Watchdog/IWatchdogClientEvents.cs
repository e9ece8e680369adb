/*
 * Declares one event delivering each SoftwareFailEventMessage wrapped in ProtocolMessageArgs.
 */
using System;

namespace EVTEVO.Protocol.Watchdog
{
    public interface IWatchdogClientEvents
    {
        event EventHandler<ProtocolMessageArgs<SoftwareFailEventMessage>> SoftwareFailEventReceived;
    }
}
