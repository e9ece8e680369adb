/*
 * Declares session events for incoming requests and commands, one per message type; the command
 * payloads are the same types the client-side session events carry.
 */
using System;

namespace EVTEVO.Protocol.Session
{
    public interface ISessionServerEvents
    {
        event EventHandler<ProtocolMessageArgs<StatusRequestMessage>> StatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<LoadSessionMessage>> LoadSessionCommandReceived;
        event EventHandler<ProtocolMessageArgs<StartSessionMessage>> StartSessionCommandReceived;
        event EventHandler<ProtocolMessageArgs<StopSessionMessage>> StopSessionCommandReceived;
        event EventHandler<ProtocolMessageArgs<PauseSessionMessage>> PauseSessionCommandReceived;
        event EventHandler<ProtocolMessageArgs<ResumeSessionMessage>> ResumeSessionCommandReceived;
        event EventHandler<ProtocolMessageArgs<SetPrivateModeMessage>> SetPrivateModeCommandReceived;
        /// <summary>
        /// Only this event and StatusRequestReceived are named as requests; the others are
        /// commands.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<AvailabilityHoursRequestMessage>> AvailabilityHoursRequestReceived;
    }
}
