/*
 * Declares one monitoring event, raised for an incoming StatusRequestMessage.
 */
using System;

namespace EVTEVO.Protocol.Monitoring
{
    public interface IMonitoringServerEvents
    {
        event EventHandler<ProtocolMessageArgs<StatusRequestMessage>> StatusRequestReceived;
    }
}
