/*
 * Turns each received protocol message into a typed .NET event. HandleMessage reads the message's
 * type and wraps its raw content from GetMessage in the matching typed message class. It then
 * checks the message's Classes value (command, request, response or event) against the classes
 * that type accepts. On a match it hands the chosen event's delegate, a new ProtocolMessageArgs
 * and the original sender to FireEvent from the base class. Upload, download and other
 * request/response types accept one class each, while gains, mutes and attenuations accept up to
 * four, each with its own event. HandleMessage stores nothing between calls, so subscribers must
 * attach before messages arrive.
 */
using EVTEVO.IO;
using System;

namespace EVTEVO.Protocol.Centro
{
    /// <summary>
    /// Declares one event for each accepted pairing of message type and class, grouped in regions
    /// by message type. The suffix of each event name follows the Classes value that HandleMessage
    /// tests, not the MessageTypes name. For example, ProfileChunkDownload arriving as Response
    /// raises ProfileChunkDownloadResponseReceived. These are field-like events, so inside this
    /// class each name yields its backing delegate, which is null with no subscribers. No derived
    /// class can invoke them directly, so every one of them is reached through HandleMessage.
    /// </summary>
    public class MessageSwitch : MessageSwitchBase, ICentroClientEvents, ICentroServerEvents
    {
        #region Events

        #region GeneralStatus

        /// <summary>
        /// HandleMessage raises this for MessageTypes.GeneralStatusRequest with Class Request; the
        /// same type under any other class is wrapped and then dropped without an event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<GeneralStatusRequestMessage>> GeneralStatusRequestReceived;

        /// <summary>
        /// Raised for MessageTypes.GeneralStatusResponse with Class Response; request and response
        /// are separate message types, each with its own typed wrapper.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<GeneralStatusResponseMessage>> GeneralStatusResponseReceived;

        #endregion GeneralStatus

        #region ImageUpload

        /// <summary>
        /// Raised for MessageTypes.ImageUploadStart with Class Request. Image upload uses three
        /// request types (start, chunk, end), and each has a separate response type with its own
        /// event below.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ImageUploadStartMessage>> ImageUploadStartRequestReceived;

        /// <summary>
        /// Raised for MessageTypes.ImageUploadStartResponse with Class Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ImageUploadStartResponseMessage>> ImageUploadStartResponseReceived;

        /// <summary>
        /// Raised for MessageTypes.ImageChunkUpload with Class Request, once per such message
        /// handed to HandleMessage, in the order the calls are made.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ImageChunkUploadMessage>> ImageChunkUploadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ImageChunkUploadResponseMessage>> ImageChunkUploadResponseReceived;

        /// <summary>
        /// Raised for MessageTypes.ImageUploadEnd with Class Request, the last of the three image
        /// request types; its answer arrives as ImageUploadEndResponse.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ImageUploadEndMessage>> ImageUploadEndRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ImageUploadEndResponseMessage>> ImageUploadEndResponseReceived;

        #endregion ImageUpload

        #region ProfileUpload

        /// <summary>
        /// Profile upload mirrors image upload. ProfileUploadStart, ProfileChunkUpload and
        /// ProfileUploadEnd with Class Request raise the three request events, and their Response
        /// types with Class Response raise the three response events.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ProfileUploadStartMessage>> ProfileUploadStartRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileUploadStartResponseMessage>> ProfileUploadStartResponseReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileChunkUploadMessage>> ProfileChunkUploadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileChunkUploadResponseMessage>> ProfileChunkUploadResponseReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileUploadEndMessage>> ProfileUploadEndRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileUploadEndResponseMessage>> ProfileUploadEndResponseReceived;

        #endregion ProfileUpload

        #region ConfigurationUpload

        /// <summary>
        /// Raised for MessageTypes.ConfigurationUpload with Class Request; unlike image and profile
        /// uploads there is one type per direction and no chunk messages.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ConfigurationUploadMessage>> ConfigurationUploadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ConfigurationUploadResponseMessage>> ConfigurationUploadResponseReceived;

        #endregion ConfigurationUpload

        #region ConfigurationDownload

        /// <summary>
        /// Raised for MessageTypes.ConfigurationDownload with Class Request; the answer,
        /// ConfigurationDownloadResponse with Class Response, raises the next event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ConfigurationDownloadMessage>> ConfigurationDownloadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ConfigurationDownloadResponseMessage>> ConfigurationDownloadResponseReceived;

        #endregion ConfigurationDownload

        #region UploadEnd

        /// <summary>
        /// Raised for MessageTypes.UploadEnd with Class Request. No response type or event is
        /// declared for it here, so an UploadEnd of any other class produces nothing.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<UploadEndMessage>> UploadEndRequestReceived;

        #endregion UploadEnd

        #region SystemIdUpload

        /// <summary>
        /// SystemIdUpload and SystemIdUploadResponse follow the one-request, one-response pattern
        /// of configuration upload, each accepted with its own class.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SystemIdUploadMessage>> SystemIdUploadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SystemIdUploadResponseMessage>> SystemIdUploadResponseReceived;

        #endregion SystemIdUpload

        #region SystemIdDownload

        /// <summary>
        /// Raised for MessageTypes.SystemIdDownload with Class Request; its answer is
        /// SystemIdDownloadResponse with Class Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SystemIdDownloadMessage>> SystemIdDownloadRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SystemIdDownloadResponseMessage>> SystemIdDownloadResponseReceived;

        #endregion SystemIdDownload

        #region ProfileDownload

        /// <summary>
        /// Raised for MessageTypes.ProfileDownloadStart with Class Request. In profile download the
        /// chunk traffic is reversed: ProfileNextChunkDownload is accepted as a request and
        /// ProfileChunkDownload as a response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ProfileDownloadStartMessage>> ProfileDownloadStartRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ProfileDownloadStartResponseMessage>> ProfileDownloadStartResponseReceived;

        /// <summary>
        /// Raised for MessageTypes.ProfileNextChunkDownload with Class Request; the chunk data
        /// itself is a separate type, ProfileChunkDownload.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ProfileNextChunkDownloadMessage>> ProfileNextChunkDownloadRequestReceived;

        /// <summary>
        /// Raised for MessageTypes.ProfileChunkDownload with Class Response, even though the type
        /// name has no Response suffix; a ProfileChunkDownload sent as Request raises nothing.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ProfileChunkDownloadMessage>> ProfileChunkDownloadResponseReceived;

        /// <summary>
        /// Raised for MessageTypes.ProfileDownloadEnd with Class Response. No request event exists
        /// for ProfileDownloadEnd, so a request of that type is wrapped and ignored.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ProfileDownloadEndMessage>> ProfileDownloadEndResponseReceived;

        #endregion ProfileDownload

        #region InputGain

        /// <summary>
        /// All four InputGain events share one message type and one wrapper, InputGainMessage.
        /// HandleMessage chooses among them by Class alone, so the event that fires is what tells a
        /// handler the class the message came with.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainCommandReceived;

        /// <summary>
        /// Raised for MessageTypes.InputGain with Class Request; the wrapper is the same
        /// InputGainMessage type used for commands, events and responses.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainRequestReceived;

        /// <summary>
        /// Raised for MessageTypes.InputGain with Class Event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainEventReceived;

        /// <summary>
        /// Raised for MessageTypes.InputGain with Class Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputGainMessage>> InputGainResponseReceived;

        #endregion InputGain

        #region InputMute

        /// <summary>
        /// InputMute follows the InputGain layout: one type and one wrapper, with four events
        /// chosen by Command, Request, Event or Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteCommandReceived;

        public event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteRequestReceived;

        public event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteEventReceived;

        public event EventHandler<ProtocolMessageArgs<InputMuteMessage>> InputMuteResponseReceived;

        #endregion InputMute

        #region InputForce

        /// <summary>
        /// InputForce uses the same four-way split by Class over a single InputForceMessage
        /// wrapper.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceCommandReceived;

        public event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceRequestReceived;

        public event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceEventReceived;

        public event EventHandler<ProtocolMessageArgs<InputForceMessage>> InputForceResponseReceived;

        #endregion InputForce

        #region PAOutputGain

        /// <summary>
        /// PAOutputGain is split four ways by Class like the input settings; each of its four
        /// events receives a PAOutputGainMessage.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainCommandReceived;

        public event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainRequestReceived;

        public event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainEventReceived;

        public event EventHandler<ProtocolMessageArgs<PAOutputGainMessage>> PAOutputGainResponseReceived;

        #endregion PAOutputGain

        #region PAMute

        /// <summary>
        /// PAMute has four events, one per Class value, all carrying PAMuteMessage.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteCommandReceived;

        public event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteRequestReceived;

        public event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteEventReceived;

        public event EventHandler<ProtocolMessageArgs<PAMuteMessage>> PAMuteResponseReceived;

        #endregion PAMute

        #region PANoise

        /// <summary>
        /// PANoise has four events, one per Class value, all carrying PANoiseMessage.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseCommandReceived;

        public event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseRequestReceived;

        public event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseEventReceived;

        public event EventHandler<ProtocolMessageArgs<PANoiseMessage>> PANoiseResponseReceived;

        #endregion PANoise

        #region InputGroup

        /// <summary>
        /// Raised for MessageTypes.InputGroup with Class Command; this type has no request,
        /// response or event counterpart, so other classes yield nothing.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputGroupMessage>> InputGroupCommandReceived;

        #endregion InputGroup

        #region InputLowPass

        /// <summary>
        /// Command-only, like InputGroup: raised for InputLowPass with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputLowPassMessage>> InputLowPassCommandReceived;

        #endregion InputLowPass

        #region InputHighPass

        /// <summary>
        /// Command-only: raised for InputHighPass with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputHighPassMessage>> InputHighPassCommandReceived;

        #endregion InputHighPass

        #region InputPhase

        /// <summary>
        /// Command-only: raised for InputPhase with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputPhaseMessage>> InputPhaseCommandReceived;

        #endregion InputPhase

        #region GroupCommonModeThreshold

        /// <summary>
        /// Command-only: raised for GroupCommonModeThreshold with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<GroupCommonModeThresholdMessage>> GroupCommonModeThresholdCommandReceived;

        #endregion GroupCommonModeThreshold

        #region ModeMicrophoneGain

        /// <summary>
        /// ModeMicrophoneGain accepts all four classes. Its events are declared, and tested in
        /// HandleMessage, in the order Command, Request, Response, Event. Each test compares Class
        /// to a different value, so that order does not decide which event a message reaches.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainCommandReceived;

        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainRequestReceived;

        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainResponseReceived;

        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneGainMessage>> ModeMicrophoneGainEventReceived;

        #endregion ModeMicrophoneGain

        #region ModeMicrophoneEnabled

        /// <summary>
        /// Command-only: raised for ModeMicrophoneEnabled with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneEnabledMessage>> ModeMicrophoneEnabledCommandReceived;

        #endregion ModeMicrophoneEnabled

        #region ModeMicrophoneCamera

        /// <summary>
        /// Command-only: raised for ModeMicrophoneCamera with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneCameraMessage>> ModeMicrophoneCameraCommandReceived;

        #endregion ModeMicrophoneCamera

        #region ModeMicrophoneForced

        /// <summary>
        /// Command-only: raised for ModeMicrophoneForced with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ModeMicrophoneForcedMessage>> ModeMicrophoneForcedCommandReceived;

        #endregion ModeMicrophoneForced

        #region OutputMicrophoneMixMinusAttenuation

        /// <summary>
        /// OutputMicrophoneMixMinusAttenuation accepts all four classes and, like
        /// ModeMicrophoneGain, tests them in the order Command, Request, Response, Event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationRequestReceived;

        public event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationResponseReceived;

        public event EventHandler<ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>> OutputMicrophoneMixMinusAttenuationEventReceived;

        #endregion OutputMicrophoneMixMinusAttenuation

        #region OutputMicrophoneEnabled

        /// <summary>
        /// Command-only: raised for OutputMicrophoneEnabled with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<OutputMicrophoneEnabledMessage>> OutputMicrophoneEnabledCommandReceived;

        #endregion OutputMicrophoneEnabled

        #region OutputNoiseAttenuation

        /// <summary>
        /// OutputNoiseAttenuation has four events by Class over one OutputNoiseAttenuationMessage
        /// wrapper.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationRequestReceived;

        public event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationResponseReceived;

        public event EventHandler<ProtocolMessageArgs<OutputNoiseAttenuationMessage>> OutputNoiseAttenuationEventReceived;

        #endregion OutputNoiseAttenuation

        #region OutputOutputAttenuation

        /// <summary>
        /// OutputOutputAttenuation has four events by Class over one OutputOutputAttenuationMessage
        /// wrapper.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationRequestReceived;

        public event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationResponseReceived;

        public event EventHandler<ProtocolMessageArgs<OutputOutputAttenuationMessage>> OutputOutputAttenuationEventReceived;

        #endregion OutputOutputAttenuation

        #region Debug

        /// <summary>
        /// Raised for MessageTypes.Debug with Class Command; no other class of Debug message is
        /// routed.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<DebugMessage>> DebugCommandReceived;

        #endregion Debug

        #region MicrophoneMute

        /// <summary>
        /// Command-only: raised for MicrophoneMute with Class Command. This is a type of its own,
        /// apart from InputMute and PAMute, and has no request or event form here.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<MicrophoneMuteMessage>> MicrophoneMuteCommandReceived;

        #endregion MicrophoneMute

        #region MicrophoneLED

        /// <summary>
        /// Raised for MicrophoneLED with Class Command; the same type with Class Event raises
        /// MicrophoneLEDEventReceived instead.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<MicrophoneLEDMessage>> MicrophoneLEDCommandReceived;

        public event EventHandler<ProtocolMessageArgs<MicrophoneLEDMessage>> MicrophoneLEDEventReceived;

        #endregion MicrophoneLED

        #region MicrophoneButton

        /// <summary>
        /// Event-only: raised for MicrophoneButton with Class Event; a command or request of this
        /// type raises nothing.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<MicrophoneButtonMessage>> MicrophoneButtonEventReceived;

        #endregion MicrophoneButton

        #region SaveLiveProfileSettings

        /// <summary>
        /// Raised for SaveLiveProfileSettings with Class Command. Its outcome arrives as a
        /// different type, SaveLiveProfileSettingsResult, with Class Event rather than Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SaveLiveProfileSettingsMessage>> SaveLiveProfileSettingsCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SaveLiveProfileSettingsResultMessage>> SaveLiveProfileSettingsResultEventReceived;

        #endregion SaveLiveProfileSettings

        #region SetCameraProperty

        /// <summary>
        /// Raised for SetCameraProperty with Class Command; the same type with Class Event raises
        /// SetCameraPropertyEventReceived, using the same wrapper type.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SetCameraPropertyMessage>> SetCameraPropertyCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SetCameraPropertyMessage>> SetCameraPropertyEventReceived;

        #endregion SetCameraProperty

        #region SaveLiveConfiguration

        /// <summary>
        /// Same command-then-result-event shape as SaveLiveProfileSettings: SaveLiveConfiguration
        /// as Command here, and SaveLiveConfigurationResult as Event below.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SaveLiveConfigurationMessage>> SaveLiveConfigurationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SaveLiveConfigurationResultMessage>> SaveLiveConfigurationResultEventReceived;

        #endregion SaveLiveConfiguration

        #region SetBundle

        /// <summary>
        /// Raised for SetBundle with Class Request; its answer is the separate type
        /// SetBundleResponse with Class Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SetBundleMessage>> SetBundleRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SetBundleResponseMessage>> SetBundleResponseReceived;

        #endregion SetBundle

        #region ErrorResponse

        /// <summary>
        /// Raised for MessageTypes.ErrorResponse with Class Response. A message of this type
        /// reaches only this event, never the response event of whatever request it answers.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ErrorResponseMessage>> ErrorResponseReceived;

        #endregion ErrorResponse

        #region RequestRebootLog

        /// <summary>
        /// Raised for RequestRebootLog with Class Request; the log comes back as the RebootLog type
        /// with Class Response.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RequestRebootLogMessage>> RequestRebootLogRequestReceived;

        #endregion RequestRebootLog

        #region RebootLog

        /// <summary>
        /// Raised for MessageTypes.RebootLog with Class Response; the event name adds a Response
        /// suffix that the type name lacks.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RebootLogMessage>> RebootLogResponseReceived;

        #endregion RebootLog

        #region RebootLogClear

        /// <summary>
        /// Event-only: raised for RebootLogClear with Class Event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RebootLogClearMessage>> RebootLogClearEventReceived;

        #endregion RebootLogClear

        #endregion Events

        /// <summary>
        /// Dispatches one received message and needs a non-null message, since MessageType is read
        /// first. For the matched type it builds the typed wrapper from GetMessage before testing
        /// Class. It then passes FireEvent the event's current delegate, a new ProtocolMessageArgs
        /// holding the wrapper, and the sender exactly as received. Being virtual, it can be
        /// overridden to add or replace cases. Because the events can be raised only from this
        /// class, an override that still needs them must call base.HandleMessage.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            // A number with no named member matches no case and is ignored.
            switch (message.MessageType)
            {
                // Example: a GeneralStatusRequest message with Class Request is wrapped in a
                // GeneralStatusRequestMessage and fires GeneralStatusRequestReceived. The same
                // type with Class Response is still wrapped but matches no test, so nothing fires
                // and the case breaks.
                case MessageTypes.GeneralStatusRequest:
                    {
                        // If this constructor or GetMessage throws, the exception leaves
                        // HandleMessage before Class is looked at, whatever the class would have
                        // been.
                        var msg = new GeneralStatusRequestMessage(message.GetMessage());
                        // Naming GeneralStatusRequestReceived here reads the backing delegate at
                        // this moment. Handlers added after this call do not see this message, and
                        // with no subscribers the value passed to FireEvent is null.
                        if (message.Class == Classes.Request)
                            FireEvent(GeneralStatusRequestReceived, new ProtocolMessageArgs<GeneralStatusRequestMessage>(msg), sender);
                    }
                    // Every case ends with break after its braces. The braces keep each msg local
                    // to its case, so the same name can hold a different wrapper type in every
                    // case.
                    break;

                case MessageTypes.GeneralStatusResponse:
                    {
                        var msg = new GeneralStatusResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(GeneralStatusResponseReceived, new ProtocolMessageArgs<GeneralStatusResponseMessage>(msg), sender);
                    }
                    break;

                // Image upload requests and their responses are separate MessageTypes. Nothing
                // here tracks which start, chunk or end is outstanding, so pairing a response with
                // its request is left to the handlers.
                case MessageTypes.ImageUploadStart:
                    {
                        var msg = new ImageUploadStartMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ImageUploadStartRequestReceived, new ProtocolMessageArgs<ImageUploadStartMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ImageUploadStartResponse:
                    {
                        var msg = new ImageUploadStartResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ImageUploadStartResponseReceived, new ProtocolMessageArgs<ImageUploadStartResponseMessage>(msg), sender);
                    }
                    break;

                // Chunks are dispatched one at a time as each call arrives; this method neither
                // orders, counts nor buffers them.
                case MessageTypes.ImageChunkUpload:
                    {
                        var msg = new ImageChunkUploadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ImageChunkUploadRequestReceived, new ProtocolMessageArgs<ImageChunkUploadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ImageChunkUploadResponse:
                    {
                        var msg = new ImageChunkUploadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ImageChunkUploadResponseReceived, new ProtocolMessageArgs<ImageChunkUploadResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ImageUploadEnd:
                    {
                        var msg = new ImageUploadEndMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ImageUploadEndRequestReceived, new ProtocolMessageArgs<ImageUploadEndMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ImageUploadEndResponse:
                    {
                        var msg = new ImageUploadEndResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ImageUploadEndResponseReceived, new ProtocolMessageArgs<ImageUploadEndResponseMessage>(msg), sender);
                    }
                    break;

                // The profile upload cases repeat the image upload pattern exactly: request types
                // are accepted only as Request, response types only as Response.
                case MessageTypes.ProfileUploadStart:
                    {
                        var msg = new ProfileUploadStartMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ProfileUploadStartRequestReceived, new ProtocolMessageArgs<ProfileUploadStartMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileUploadStartResponse:
                    {
                        var msg = new ProfileUploadStartResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileUploadStartResponseReceived, new ProtocolMessageArgs<ProfileUploadStartResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileChunkUpload:
                    {
                        var msg = new ProfileChunkUploadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ProfileChunkUploadRequestReceived, new ProtocolMessageArgs<ProfileChunkUploadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileChunkUploadResponse:
                    {
                        var msg = new ProfileChunkUploadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileChunkUploadResponseReceived, new ProtocolMessageArgs<ProfileChunkUploadResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileUploadEnd:
                    {
                        var msg = new ProfileUploadEndMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ProfileUploadEndRequestReceived, new ProtocolMessageArgs<ProfileUploadEndMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileUploadEndResponse:
                    {
                        var msg = new ProfileUploadEndResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileUploadEndResponseReceived, new ProtocolMessageArgs<ProfileUploadEndResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ConfigurationUpload:
                    {
                        var msg = new ConfigurationUploadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ConfigurationUploadRequestReceived, new ProtocolMessageArgs<ConfigurationUploadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ConfigurationUploadResponse:
                    {
                        var msg = new ConfigurationUploadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ConfigurationUploadResponseReceived, new ProtocolMessageArgs<ConfigurationUploadResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ConfigurationDownload:
                    {
                        var msg = new ConfigurationDownloadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ConfigurationDownloadRequestReceived, new ProtocolMessageArgs<ConfigurationDownloadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ConfigurationDownloadResponse:
                    {
                        var msg = new ConfigurationDownloadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ConfigurationDownloadResponseReceived, new ProtocolMessageArgs<ConfigurationDownloadResponseMessage>(msg), sender);
                    }
                    break;

                // UploadEnd has no response case in this switch, so only its Request form leads
                // anywhere.
                case MessageTypes.UploadEnd:
                    {
                        var msg = new UploadEndMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(UploadEndRequestReceived, new ProtocolMessageArgs<UploadEndMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SystemIdUpload:
                    {
                        var msg = new SystemIdUploadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(SystemIdUploadRequestReceived, new ProtocolMessageArgs<SystemIdUploadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SystemIdUploadResponse:
                    {
                        var msg = new SystemIdUploadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(SystemIdUploadResponseReceived, new ProtocolMessageArgs<SystemIdUploadResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SystemIdDownload:
                    {
                        var msg = new SystemIdDownloadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(SystemIdDownloadRequestReceived, new ProtocolMessageArgs<SystemIdDownloadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SystemIdDownloadResponse:
                    {
                        var msg = new SystemIdDownloadResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(SystemIdDownloadResponseReceived, new ProtocolMessageArgs<SystemIdDownloadResponseMessage>(msg), sender);
                    }
                    break;

                // Of the profile download types, only ProfileDownloadStart and
                // ProfileNextChunkDownload are accepted as Request; the start response, the chunk
                // and the end are accepted as Response.
                case MessageTypes.ProfileDownloadStart:
                    {
                        var msg = new ProfileDownloadStartMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ProfileDownloadStartRequestReceived, new ProtocolMessageArgs<ProfileDownloadStartMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileDownloadStartResponse:
                    {
                        var msg = new ProfileDownloadStartResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileDownloadStartResponseReceived, new ProtocolMessageArgs<ProfileDownloadStartResponseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileNextChunkDownload:
                    {
                        var msg = new ProfileNextChunkDownloadMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(ProfileNextChunkDownloadRequestReceived, new ProtocolMessageArgs<ProfileNextChunkDownloadMessage>(msg), sender);
                    }
                    break;

                // The wrapper type and the accepted class are fixed per case. Routing a
                // ProfileChunkDownload sent with another class would need another test here and
                // another event above.
                case MessageTypes.ProfileChunkDownload:
                    {
                        var msg = new ProfileChunkDownloadMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileChunkDownloadResponseReceived, new ProtocolMessageArgs<ProfileChunkDownloadMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ProfileDownloadEnd:
                    {
                        var msg = new ProfileDownloadEndMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ProfileDownloadEndResponseReceived, new ProtocolMessageArgs<ProfileDownloadEndMessage>(msg), sender);
                    }
                    break;

                // Four independent ifs, not else-ifs, each comparing Class to a different Classes
                // value. A Command fires only InputGainCommandReceived, and any other Class value
                // fires none.
                case MessageTypes.InputGain:
                    {
                        // One wrapper per message, shared by whichever event fires, while each
                        // FireEvent call gets its own new ProtocolMessageArgs.
                        var msg = new InputGainMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputGainCommandReceived, new ProtocolMessageArgs<InputGainMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(InputGainRequestReceived, new ProtocolMessageArgs<InputGainMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(InputGainEventReceived, new ProtocolMessageArgs<InputGainMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(InputGainResponseReceived, new ProtocolMessageArgs<InputGainMessage>(msg), sender);
                    }
                    break;

                // InputMute, InputForce and the three PA cases below repeat this four-way pattern
                // with their own wrapper types.
                case MessageTypes.InputMute:
                    {
                        var msg = new InputMuteMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputMuteCommandReceived, new ProtocolMessageArgs<InputMuteMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(InputMuteRequestReceived, new ProtocolMessageArgs<InputMuteMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(InputMuteEventReceived, new ProtocolMessageArgs<InputMuteMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(InputMuteResponseReceived, new ProtocolMessageArgs<InputMuteMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.InputForce:
                    {
                        var msg = new InputForceMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputForceCommandReceived, new ProtocolMessageArgs<InputForceMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(InputForceRequestReceived, new ProtocolMessageArgs<InputForceMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(InputForceEventReceived, new ProtocolMessageArgs<InputForceMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(InputForceResponseReceived, new ProtocolMessageArgs<InputForceMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.PAOutputGain:
                    {
                        var msg = new PAOutputGainMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(PAOutputGainCommandReceived, new ProtocolMessageArgs<PAOutputGainMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(PAOutputGainRequestReceived, new ProtocolMessageArgs<PAOutputGainMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(PAOutputGainEventReceived, new ProtocolMessageArgs<PAOutputGainMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(PAOutputGainResponseReceived, new ProtocolMessageArgs<PAOutputGainMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.PAMute:
                    {
                        var msg = new PAMuteMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(PAMuteCommandReceived, new ProtocolMessageArgs<PAMuteMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(PAMuteRequestReceived, new ProtocolMessageArgs<PAMuteMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(PAMuteEventReceived, new ProtocolMessageArgs<PAMuteMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(PAMuteResponseReceived, new ProtocolMessageArgs<PAMuteMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.PANoise:
                    {
                        var msg = new PANoiseMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(PANoiseCommandReceived, new ProtocolMessageArgs<PANoiseMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(PANoiseRequestReceived, new ProtocolMessageArgs<PANoiseMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(PANoiseEventReceived, new ProtocolMessageArgs<PANoiseMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(PANoiseResponseReceived, new ProtocolMessageArgs<PANoiseMessage>(msg), sender);
                    }
                    break;

                // From here several types accept only Command; a Request, Response or Event of the
                // same type is wrapped and discarded.
                case MessageTypes.InputGroup:
                    {
                        var msg = new InputGroupMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputGroupCommandReceived, new ProtocolMessageArgs<InputGroupMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.InputLowPass:
                    {
                        var msg = new InputLowPassMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputLowPassCommandReceived, new ProtocolMessageArgs<InputLowPassMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.InputHighPass:
                    {
                        var msg = new InputHighPassMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputHighPassCommandReceived, new ProtocolMessageArgs<InputHighPassMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.InputPhase:
                    {
                        var msg = new InputPhaseMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(InputPhaseCommandReceived, new ProtocolMessageArgs<InputPhaseMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.GroupCommonModeThreshold:
                    {
                        var msg = new GroupCommonModeThresholdMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(GroupCommonModeThresholdCommandReceived, new ProtocolMessageArgs<GroupCommonModeThresholdMessage>(msg), sender);
                    }
                    break;

                // Here the branches run Command, Request, Response, Event; the swapped order of
                // the last two changes no outcome, because each test is on a distinct value.
                case MessageTypes.ModeMicrophoneGain:
                    {
                        var msg = new ModeMicrophoneGainMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(ModeMicrophoneGainCommandReceived, new ProtocolMessageArgs<ModeMicrophoneGainMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(ModeMicrophoneGainRequestReceived, new ProtocolMessageArgs<ModeMicrophoneGainMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(ModeMicrophoneGainResponseReceived, new ProtocolMessageArgs<ModeMicrophoneGainMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(ModeMicrophoneGainEventReceived, new ProtocolMessageArgs<ModeMicrophoneGainMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ModeMicrophoneEnabled:
                    {
                        var msg = new ModeMicrophoneEnabledMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(ModeMicrophoneEnabledCommandReceived, new ProtocolMessageArgs<ModeMicrophoneEnabledMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ModeMicrophoneCamera:
                    {
                        var msg = new ModeMicrophoneCameraMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(ModeMicrophoneCameraCommandReceived, new ProtocolMessageArgs<ModeMicrophoneCameraMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.ModeMicrophoneForced:
                    {
                        var msg = new ModeMicrophoneForcedMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(ModeMicrophoneForcedCommandReceived, new ProtocolMessageArgs<ModeMicrophoneForcedMessage>(msg), sender);
                    }
                    break;

                // Same four-branch order as ModeMicrophoneGain, over the
                // OutputMicrophoneMixMinusAttenuationMessage wrapper.
                case MessageTypes.OutputMicrophoneMixMinusAttenuation:
                    {
                        var msg = new OutputMicrophoneMixMinusAttenuationMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(OutputMicrophoneMixMinusAttenuationCommandReceived, new ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(OutputMicrophoneMixMinusAttenuationRequestReceived, new ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(OutputMicrophoneMixMinusAttenuationResponseReceived, new ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(OutputMicrophoneMixMinusAttenuationEventReceived, new ProtocolMessageArgs<OutputMicrophoneMixMinusAttenuationMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.OutputMicrophoneEnabled:
                    {
                        var msg = new OutputMicrophoneEnabledMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(OutputMicrophoneEnabledCommandReceived, new ProtocolMessageArgs<OutputMicrophoneEnabledMessage>(msg), sender);
                    }
                    break;

                // The two attenuation cases that follow use the same four-branch layout and order
                // as the mix-minus case above.
                case MessageTypes.OutputNoiseAttenuation:
                    {
                        var msg = new OutputNoiseAttenuationMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(OutputNoiseAttenuationCommandReceived, new ProtocolMessageArgs<OutputNoiseAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(OutputNoiseAttenuationRequestReceived, new ProtocolMessageArgs<OutputNoiseAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(OutputNoiseAttenuationResponseReceived, new ProtocolMessageArgs<OutputNoiseAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(OutputNoiseAttenuationEventReceived, new ProtocolMessageArgs<OutputNoiseAttenuationMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.OutputOutputAttenuation:
                    {
                        var msg = new OutputOutputAttenuationMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(OutputOutputAttenuationCommandReceived, new ProtocolMessageArgs<OutputOutputAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Request)
                            FireEvent(OutputOutputAttenuationRequestReceived, new ProtocolMessageArgs<OutputOutputAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Response)
                            FireEvent(OutputOutputAttenuationResponseReceived, new ProtocolMessageArgs<OutputOutputAttenuationMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(OutputOutputAttenuationEventReceived, new ProtocolMessageArgs<OutputOutputAttenuationMessage>(msg), sender);
                    }
                    break;

                // Debug is routed only as a Command; its payload is wrapped like every other type
                // before the test.
                case MessageTypes.Debug:
                    {
                        var msg = new DebugMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(DebugCommandReceived, new ProtocolMessageArgs<DebugMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.MicrophoneMute:
                    {
                        var msg = new MicrophoneMuteMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(MicrophoneMuteCommandReceived, new ProtocolMessageArgs<MicrophoneMuteMessage>(msg), sender);
                    }
                    break;

                // MicrophoneLED accepts Command and Event, each routed to its own event; Request
                // and Response of this type fire nothing.
                case MessageTypes.MicrophoneLED:
                    {
                        var msg = new MicrophoneLEDMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(MicrophoneLEDCommandReceived, new ProtocolMessageArgs<MicrophoneLEDMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(MicrophoneLEDEventReceived, new ProtocolMessageArgs<MicrophoneLEDMessage>(msg), sender);
                    }
                    break;

                // MicrophoneButton accepts only Event, the one microphone type in this switch with
                // no command form.
                case MessageTypes.MicrophoneButton:
                    {
                        var msg = new MicrophoneButtonMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                            FireEvent(MicrophoneButtonEventReceived, new ProtocolMessageArgs<MicrophoneButtonMessage>(msg), sender);
                    }
                    break;

                // Saving is split across two types, the command SaveLiveProfileSettings and the
                // event SaveLiveProfileSettingsResult; this switch does not link one to the other.
                case MessageTypes.SaveLiveProfileSettings:
                    {
                        var msg = new SaveLiveProfileSettingsMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(SaveLiveProfileSettingsCommandReceived, new ProtocolMessageArgs<SaveLiveProfileSettingsMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SaveLiveProfileSettingsResult:
                    {
                        var msg = new SaveLiveProfileSettingsResultMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                            FireEvent(SaveLiveProfileSettingsResultEventReceived, new ProtocolMessageArgs<SaveLiveProfileSettingsResultMessage>(msg), sender);
                    }
                    break;

                // Like MicrophoneLED, this type is accepted both as Command and as Event, with one
                // wrapper type serving both events.
                case MessageTypes.SetCameraProperty:
                    {
                        var msg = new SetCameraPropertyMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(SetCameraPropertyCommandReceived, new ProtocolMessageArgs<SetCameraPropertyMessage>(msg), sender);

                        if (message.Class == Classes.Event)
                            FireEvent(SetCameraPropertyEventReceived, new ProtocolMessageArgs<SetCameraPropertyMessage>(msg), sender);
                    }
                    break;

                // The same split as profile settings: the command type here and the result type,
                // accepted only as Event, in the next case.
                case MessageTypes.SaveLiveConfiguration:
                    {
                        var msg = new SaveLiveConfigurationMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                            FireEvent(SaveLiveConfigurationCommandReceived, new ProtocolMessageArgs<SaveLiveConfigurationMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SaveLiveConfigurationResult:
                    {
                        var msg = new SaveLiveConfigurationResultMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                            FireEvent(SaveLiveConfigurationResultEventReceived, new ProtocolMessageArgs<SaveLiveConfigurationResultMessage>(msg), sender);
                    }
                    break;

                // SetBundle returns to the request/response pattern, with a separate response type
                // handled next.
                case MessageTypes.SetBundle:
                    {
                        var msg = new SetBundleMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(SetBundleRequestReceived, new ProtocolMessageArgs<SetBundleMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.SetBundleResponse:
                    {
                        var msg = new SetBundleResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(SetBundleResponseReceived, new ProtocolMessageArgs<SetBundleResponseMessage>(msg), sender);
                    }
                    break;

                // ErrorResponse is dispatched on its own type. A handler waiting on a particular
                // response event sees nothing when the reply arrives as this type instead.
                case MessageTypes.ErrorResponse:
                    {
                        var msg = new ErrorResponseMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(ErrorResponseReceived, new ProtocolMessageArgs<ErrorResponseMessage>(msg), sender);
                    }
                    break;

                // Reboot log uses three separate types: RequestRebootLog as Request, RebootLog as
                // Response and RebootLogClear as Event.
                case MessageTypes.RequestRebootLog:
                    {
                        var msg = new RequestRebootLogMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                            FireEvent(RequestRebootLogRequestReceived, new ProtocolMessageArgs<RequestRebootLogMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.RebootLog:
                    {
                        var msg = new RebootLogMessage(message.GetMessage());
                        if (message.Class == Classes.Response)
                            FireEvent(RebootLogResponseReceived, new ProtocolMessageArgs<RebootLogMessage>(msg), sender);
                    }
                    break;

                case MessageTypes.RebootLogClear:
                    {
                        var msg = new RebootLogClearMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                            FireEvent(RebootLogClearEventReceived, new ProtocolMessageArgs<RebootLogClearMessage>(msg), sender);
                    }
                    // After the last case, a handled type whose class it does not accept ends
                    // HandleMessage having built a wrapper but raised no event.
                    break;
            }
        }
    }
}
