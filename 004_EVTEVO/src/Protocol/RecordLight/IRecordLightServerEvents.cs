/*
 * Declares the record-light events a server handles, each typed by its message class. IP, MAC,
 * device ID and program update each have a Command and a Request sharing one class, so the payload
 * type alone cannot tell the two forms apart; the event fired does.
 */
using System;

namespace EVTEVO.Protocol.RecordLight
{
    public interface IRecordLightServerEvents
    {
        /// <summary>
        /// EventManagerIP and AllowAutoLogControl are Command-only here and reach the client only
        /// as Events with the same classes.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<EventManagerIPMessage>> EventManagerIPCommandReceived;
        event EventHandler<ProtocolMessageArgs<AllowAutoLogControlMessage>> AllowAutoLogControlCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPRequestReceived;
        /// <summary>
        /// ConfigurationRequestMessage is its own class, distinct from the FullConfigurationMessage
        /// used by the Command below.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ConfigurationRequestMessage>> ConfigurationRequestReceived;
        event EventHandler<ProtocolMessageArgs<FullConfigurationMessage>> FullConfigurationCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACRequestReceived;
        /// <summary>
        /// Reboot, buzzer, light and output-identify Commands have no matching event in
        /// IRecordLightClientEvents.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RebootMessage>> RebootCommandReceived;
        event EventHandler<ProtocolMessageArgs<FindAllRecordLightsMessage>> FindAllRecordLightsRequestReceived;
        event EventHandler<ProtocolMessageArgs<PingRecordLightMessage>> PingRecordLightRequestReceived;
        event EventHandler<ProtocolMessageArgs<ActivateBuzzerMessage>> ActivateBuzzerCommandReceived;
        event EventHandler<ProtocolMessageArgs<ActivateLightMessage>> ActivateLightCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDRequestReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateCommandReceived;
        event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateRequestReceived;
        /// <summary>
        /// The status Request uses RecordLightStatusRequestMessage, while the client's status
        /// Response carries RecordLightStatusMessage.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RecordLightStatusRequestMessage>> RecordLightStatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<IdentifyOutputMessage>> IdentifyOutputCommandReceived;
    }
}
