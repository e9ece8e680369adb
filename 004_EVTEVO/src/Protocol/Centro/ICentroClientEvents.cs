/*
 * Declares the client-side events for Centro replies and events, each handing over the parsed
 * message in ProtocolMessageArgs. Image and profile transfers come as start, chunk and end
 * responses, while configuration and system id use single upload and download responses. Most
 * audio settings have both an Event and a Response event sharing one message type, so a single
 * handler method can be attached to both.
 */
using System;

namespace EVTEVO.Protocol.Centro
{
    /// <summary>
    /// Events raised on the client side when a Centro response or event arrives.
    /// </summary>
    public interface ICentroClientEvents
    {
        event EventHandler<ProtocolMessageArgs<GeneralStatusResponseMessage>> GeneralStatusResponseReceived;
        /// <summary>
        /// Image and profile uploads are three-step: a start response, chunk responses, then an end
        /// response.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ImageUploadStartResponseMessage>> ImageUploadStartResponseReceived;
        event EventHandler<ProtocolMessageArgs<ImageChunkUploadResponseMessage>> ImageChunkUploadResponseReceived;
        event EventHandler<ProtocolMessageArgs<ImageUploadEndResponseMessage>> ImageUploadEndResponseReceived;
        event EventHandler<ProtocolMessageArgs<ProfileUploadStartResponseMessage>> ProfileUploadStartResponseReceived;
        event EventHandler<ProtocolMessageArgs<ProfileChunkUploadResponseMessage>> ProfileChunkUploadResponseReceived;
        event EventHandler<ProtocolMessageArgs<ProfileUploadEndResponseMessage>> ProfileUploadEndResponseReceived;
        event EventHandler<ProtocolMessageArgs<ConfigurationUploadResponseMessage>> ConfigurationUploadResponseReceived;
        event EventHandler<ProtocolMessageArgs<ConfigurationDownloadResponseMessage>> ConfigurationDownloadResponseReceived;
        event EventHandler<ProtocolMessageArgs<SystemIdUploadResponseMessage>> SystemIdUploadResponseReceived;
        event EventHandler<ProtocolMessageArgs<SystemIdDownloadResponseMessage>> SystemIdDownloadResponseReceived;
        /// <summary>
        /// Profile download mirrors the upload, but its chunk and end events carry
        /// ProfileChunkDownloadMessage and ProfileDownloadEndMessage, whose type names have no
        /// Response part.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ProfileDownloadStartResponseMessage>> ProfileDownloadStartResponseReceived;
        event EventHandler<ProtocolMessageArgs<ProfileChunkDownloadMessage>> ProfileChunkDownloadResponseReceived;
        event EventHandler<ProtocolMessageArgs<ProfileDownloadEndMessage>> ProfileDownloadEndResponseReceived;
        /// <summary>
        /// From here through OutputOutputAttenuation, each setting has an Event and a Response
        /// event with the same message type. A subscriber that wants both kinds must attach to
        /// both.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainEventReceived;
        event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainResponseReceived;
        event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteEventReceived;
        event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteResponseReceived;
        event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceEventReceived;
        event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceResponseReceived;
        event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainEventReceived;
        event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainResponseReceived;
        event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteEventReceived;
        event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteResponseReceived;
        event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseEventReceived;
        event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseResponseReceived;
        /// <summary>
        /// For mode microphone gain and the output attenuations, the Response event is declared
        /// before the Event one, the reverse of the input and PA pairs above. Declaration order has
        /// no effect on subscribers.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainResponseReceived;
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainEventReceived;
        event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationResponseReceived;
        event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationEventReceived;
        event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationResponseReceived;
        event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationEventReceived;
        event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationResponseReceived;
        event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationEventReceived;
        /// <summary>
        /// Microphone LED and button, camera property, and the two save results come only as
        /// events, with no Response counterpart.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MicrophoneLEDMessage>> MicrophoneLEDEventReceived;
        event EventHandler<ProtocolMessageArgs<MicrophoneButtonMessage>> MicrophoneButtonEventReceived;
        event EventHandler<ProtocolMessageArgs<SaveLiveProfileSettingsResultMessage>> SaveLiveProfileSettingsResultEventReceived;
        event EventHandler<ProtocolMessageArgs<SetCameraPropertyMessage>> SetCameraPropertyEventReceived;
        event EventHandler<ProtocolMessageArgs<SaveLiveConfigurationResultMessage>> SaveLiveConfigurationResultEventReceived;
        event EventHandler<ProtocolMessageArgs<SetBundleResponseMessage>> SetBundleResponseReceived;
        /// <summary>
        /// ErrorResponseMessage has its own event and is not tied to any particular request in this
        /// interface.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ErrorResponseMessage>> ErrorResponseReceived;
        /// <summary>
        /// The reboot log arrives as a response, while clearing it is reported only as an event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RebootLogMessage>> RebootLogResponseReceived;
        event EventHandler<ProtocolMessageArgs<RebootLogClearMessage>> RebootLogClearEventReceived;
    }
}
