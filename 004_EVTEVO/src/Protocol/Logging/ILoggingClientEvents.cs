/*
 * Declares the add, edit and delete log events a client handles, using the same message classes
 * that ILoggingServerEvents delivers as Commands.
 */
using System;

namespace EVTEVO.Protocol.Logging
{
    public interface ILoggingClientEvents
    {
        event EventHandler<ProtocolMessageArgs<AddEventMessage>> AddEventEventReceived;
        event EventHandler<ProtocolMessageArgs<EditEventMessage>> EditEventEventReceived;
        event EventHandler<ProtocolMessageArgs<DeleteEventMessage>> DeleteEventEventReceived;
    }
}
