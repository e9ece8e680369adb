/*
 * Declares recording events, one per incoming message kind, each passing the typed message inside
 * ProtocolMessageArgs.
 */
using System;

namespace EVTEVO.Protocol.Recording
{
    public interface IRecordingClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RecordStatusMessage>> RecordStatusEventReceived;
        /// <summary>
        /// Shares RecordStatusMessage with RecordStatusEventReceived, so handlers tell the response
        /// path from the event path by which event fired, not by payload type.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RecordStatusMessage>> RecordStatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<ErrorMessage>> ErrorEventReceived;
        event EventHandler<ProtocolMessageArgs<FileStartedMessage>> FileStartedEventReceived;
        event EventHandler<ProtocolMessageArgs<FileCompletedMessage>> FileCompletedEventReceived;
        event EventHandler<ProtocolMessageArgs<WarningMessage>> WarningEventReceived;
    }
}
