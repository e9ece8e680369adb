/*
 * Declares watchdog events for three incoming requests: disabling the watchdog, restarting a
 * service and restarting the application, each with its own message type.
 */
using System;

namespace EVTEVO.Protocol.Watchdog
{
    public interface IWatchdogServerEvents
    {
        event EventHandler<ProtocolMessageArgs<DisableWatchdogRequestMessage>> DisableWatchdogRequestReceived;
        event EventHandler<ProtocolMessageArgs<RestartServiceRequestMessage>> RestartServiceRequestReceived;
        event EventHandler<ProtocolMessageArgs<RestartApplicationRequestMessage>> RestartApplicationRequestReceived;
    }
}
