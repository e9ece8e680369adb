/*
 * Declares recording events for incoming requests and commands, one per message type, so a handler
 * subscribes only to the kinds it serves.
 */
using System;

namespace EVTEVO.Protocol.Recording
{
    public interface IRecordingServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RecordStatusRequestMessage>> RecordStatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<StartRecordMessage>> StartRecordCommandReceived;
        /// <summary>
        /// Kept apart from StartRecordCommandReceived because the two carry different message
        /// types.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<StartRecordWithAttributesMessage>> StartRecordWithAttributesCommandReceived;
        event EventHandler<ProtocolMessageArgs<StopRecordMessage>> StopRecordCommandReceived;
        event EventHandler<ProtocolMessageArgs<NewFileMessage>> NewFileCommandReceived;
    }
}
