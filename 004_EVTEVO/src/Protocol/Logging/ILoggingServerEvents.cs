/*
 * Declares the add, edit and delete log Commands a server handles, sharing their message classes
 * with the client's Events.
 */
using System;

namespace EVTEVO.Protocol.Logging
{
    public interface ILoggingServerEvents
    {
        event EventHandler<ProtocolMessageArgs<AddEventMessage>> AddEventCommandReceived;
        event EventHandler<ProtocolMessageArgs<EditEventMessage>> EditEventCommandReceived;
        event EventHandler<ProtocolMessageArgs<DeleteEventMessage>> DeleteEventCommandReceived;
    }
}
