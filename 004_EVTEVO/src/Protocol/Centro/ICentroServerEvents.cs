/*
 * Declares the events for incoming Centro messages, one event per message kind, each typed
 * EventHandler<ProtocolMessageArgs<T>> so a subscriber receives the sender plus an argument object
 * parameterised by the concrete message class. An implementing class has to expose every event,
 * and consumers attach with += and detach with -=. Several message classes back two events, a
 * Command and a Request, so a handler tells the operation apart by which event fired rather than
 * by the payload type. Image and profile transfers are split into separate start, chunk and end
 * events, and any state linking them lives with the subscriber.
 */
using System;

namespace EVTEVO.Protocol.Centro
{
    public interface ICentroServerEvents
    {
        event EventHandler<ProtocolMessageArgs<GeneralStatusRequestMessage>> GeneralStatusRequestReceived;
        /// <summary>
        /// Start, chunk and end of an image upload are three independent events; the interface
        /// imposes no order on them, so a handler rebuilding the image must track progress itself
        /// between raises.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ImageUploadStartMessage>> ImageUploadStartRequestReceived;
        event EventHandler<ProtocolMessageArgs<ImageChunkUploadMessage>> ImageChunkUploadRequestReceived;
        event EventHandler<ProtocolMessageArgs<ImageUploadEndMessage>> ImageUploadEndRequestReceived;
        /// <summary>
        /// Profile upload follows the same start, chunk and end split as the image upload, with its
        /// own three message classes.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ProfileUploadStartMessage>> ProfileUploadStartRequestReceived;
        event EventHandler<ProtocolMessageArgs<ProfileChunkUploadMessage>> ProfileChunkUploadRequestReceived;
        event EventHandler<ProtocolMessageArgs<ProfileUploadEndMessage>> ProfileUploadEndRequestReceived;
        event EventHandler<ProtocolMessageArgs<ConfigurationUploadMessage>> ConfigurationUploadRequestReceived;
        event EventHandler<ProtocolMessageArgs<ConfigurationDownloadMessage>> ConfigurationDownloadRequestReceived;
        /// <summary>
        /// UploadEndMessage is a separate class from ImageUploadEndMessage and
        /// ProfileUploadEndMessage, so this event never receives either of those payloads.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<UploadEndMessage>> UploadEndRequestReceived;
        event EventHandler<ProtocolMessageArgs<SystemIdUploadMessage>> SystemIdUploadRequestReceived;
        event EventHandler<ProtocolMessageArgs<SystemIdDownloadMessage>> SystemIdDownloadRequestReceived;
        /// <summary>
        /// Profile download has a start event and a next-chunk event but no end event here, so each
        /// further chunk arrives as another raise of the next-chunk event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ProfileDownloadStartMessage>> ProfileDownloadStartRequestReceived;
        event EventHandler<ProtocolMessageArgs<ProfileNextChunkDownloadMessage>> ProfileNextChunkDownloadRequestReceived;
        /// <summary>
        /// From here one message class often backs a Command and Request pair: InputGainMessage,
        /// for example, reaches either InputGainCommandReceived or InputGainRequestReceived, and
        /// subscribing to one does not deliver the other.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainRequestReceived;
        event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteRequestReceived;
        event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceRequestReceived;
        event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainCommandReceived;
        event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainRequestReceived;
        event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteCommandReceived;
        event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteRequestReceived;
        event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseCommandReceived;
        event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseRequestReceived;
        /// <summary>
        /// Group, low-pass, high-pass, phase and common-mode threshold settings have only a Command
        /// event, with no matching Request declared.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<InputGroupMessage>> InputGroupCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputLowPassMessage>> InputLowPassCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputHighPassMessage>> InputHighPassCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputPhaseMessage>> InputPhaseCommandReceived;
        event EventHandler<ProtocolMessageArgs<GroupCommonModeThresholdMessage>> GroupCommonModeThresholdCommandReceived;
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainCommandReceived;
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainRequestReceived;
        /// <summary>
        /// Enabled, camera and forced settings for mode microphones are Command-only, while the
        /// mode microphone gain above has both forms.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneEnabledMessage>> ModeMicrophoneEnabledCommandReceived;
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneCameraMessage>> ModeMicrophoneCameraCommandReceived;
        event EventHandler<ProtocolMessageArgs<ModeMicrophoneForcedMessage>> ModeMicrophoneForcedCommandReceived;
        event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationCommandReceived;
        event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationRequestReceived;
        event EventHandler<ProtocolMessageArgs<OutputMicrophoneEnabledMessage>> OutputMicrophoneEnabledCommandReceived;
        event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationCommandReceived;
        event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationRequestReceived;
        event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationCommandReceived;
        event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationRequestReceived;
        /// <summary>
        /// Debug, microphone mute and LED, the two save events and camera-property events are
        /// Command-only, each with its own message class.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<DebugMessage>> DebugCommandReceived;
        event EventHandler<ProtocolMessageArgs<MicrophoneMuteMessage>> MicrophoneMuteCommandReceived;
        event EventHandler<ProtocolMessageArgs<MicrophoneLEDMessage>> MicrophoneLEDCommandReceived;
        event EventHandler<ProtocolMessageArgs<SaveLiveProfileSettingsMessage>> SaveLiveProfileSettingsCommandReceived;
        event EventHandler<ProtocolMessageArgs<SetCameraPropertyMessage>> SetCameraPropertyCommandReceived;
        event EventHandler<ProtocolMessageArgs<SaveLiveConfigurationMessage>> SaveLiveConfigurationCommandReceived;
        /// <summary>
        /// SetBundleMessage and RequestRebootLogMessage appear only in Request events.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SetBundleMessage>> SetBundleRequestReceived;
        event EventHandler<ProtocolMessageArgs<RequestRebootLogMessage>> RequestRebootLogRequestReceived;
    }
}
