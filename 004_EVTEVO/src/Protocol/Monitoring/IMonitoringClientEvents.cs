/*
 * Declares a status Response and a log-message Event, each typed by its message class.
 */
using System;

namespace EVTEVO.Protocol.Monitoring
{
    public interface IMonitoringClientEvents
    {
        event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<LogMessageMessage>> LogMessageEventReceived;
    }
}
