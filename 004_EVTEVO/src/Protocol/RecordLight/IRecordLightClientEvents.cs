/*
 * Declares the record-light events a client handles, each typed by its message class. IP, MAC,
 * device ID and program-update classes each back both an Event and a Response, so a subscriber
 * wanting every change attaches to both, and these are the same classes IRecordLightServerEvents
 * delivers as Commands and Requests.
 */
using System;

namespace EVTEVO.Protocol.RecordLight
{
    public interface IRecordLightClientEvents
    {
        event EventHandler<ProtocolMessageArgs<EventManagerIPMessage>> EventManagerIPEventReceived;
        event EventHandler<ProtocolMessageArgs<AllowAutoLogControlMessage>> AllowAutoLogControlEventReceived;
        event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPResponseReceived;
        /// <summary>
        /// Full configuration arrives only as an Event, although the server side takes a separate
        /// ConfigurationRequestMessage.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<FullConfigurationMessage>> FullConfigurationEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACResponseReceived;
        /// <summary>
        /// Find-all and ping return as Responses with the same classes the server receives as
        /// Requests.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<FindAllRecordLightsMessage>> FindAllRecordLightsResponseReceived;
        event EventHandler<ProtocolMessageArgs<PingRecordLightMessage>> PingRecordLightResponseReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDResponseReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateEventReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateResponseReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightStatusMessage>> RecordLightStatusResponseReceived;
    }
}
