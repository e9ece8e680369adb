/*
 * Declares session events, each delivering one typed message in ProtocolMessageArgs. Status
 * arrives both as a response and as an event with the same StatusMessage, and the load, start,
 * stop, pause, resume and private-mode events reuse the message types of the matching commands in
 * ISessionServerEvents.
 */
using System;

namespace EVTEVO.Protocol.Session
{
    public interface ISessionClientEvents
    {
        event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusEventReceived;
        event EventHandler<ProtocolMessageArgs<LoadSessionMessage>> LoadSessionEventReceived;
        event EventHandler<ProtocolMessageArgs<StartSessionMessage>> StartSessionEventReceived;
        event EventHandler<ProtocolMessageArgs<StopSessionMessage>> StopSessionEventReceived;
        event EventHandler<ProtocolMessageArgs<PauseSessionMessage>> PauseSessionEventReceived;
        event EventHandler<ProtocolMessageArgs<ResumeSessionMessage>> ResumeSessionEventReceived;
        event EventHandler<ProtocolMessageArgs<SetPrivateModeMessage>> SetPrivateModeEventReceived;
        /// <summary>
        /// Each error kind has its own event and message type, so a handler that wants every
        /// session error must subscribe to all four.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SessionStartErrorMessage>> SessionStartErrorEventReceived;
        event EventHandler<ProtocolMessageArgs<SessionStopErrorMessage>> SessionStopErrorEventReceived;
        event EventHandler<ProtocolMessageArgs<SessionLoadErrorMessage>> SessionLoadErrorEventReceived;
        event EventHandler<ProtocolMessageArgs<SessionGeneralErrorMessage>> SessionGeneralErrorEventReceived;
        /// <summary>
        /// The availability events (warning, override, suppression and hours) form a group separate
        /// from session control.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RecordAvailabilityWarningMessage>> RecordAvailabilityWarningEventReceived;
        event EventHandler<ProtocolMessageArgs<OverrideAvailabilityMessage>> OverrideAvailabilityEventReceived;
        event EventHandler<ProtocolMessageArgs<SuppressAvailabilityWarningsMessage>> SuppressAvailabilityWarningsEventReceived;
        event EventHandler<ProtocolMessageArgs<AvailabilityHoursResponseMessage>> AvailabilityHoursResponseReceived;
    }
}
