/*
 * Defines the byte codes of the P412 message protocol. Each message is addressed by a ServiceType,
 * a MessageClass and a message type that depends on the service. The remaining enums give the
 * values carried in message data, such as component types, status codes and error codes. All of
 * them are cast straight from data bytes, so bytes without a listed value become unnamed members.
 */
namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Component byte that opens each four-byte firmware version record.
    /// </summary>
    public enum ComponentType : byte
    {
        HidAdapterMcu = 0,
        Audio         = 1,
        Com           = 2
    }

    public enum ServiceType : byte
    {
        Common     = 0x01,
        Conference = 0x02,
        Profile    = 0x05
    }

    /// <summary>
    /// Class byte of a message header; ErrorResponseArgs reads error details from the header only
    /// when the class is Event.
    /// </summary>
    public enum MessageClass : byte
    {
        Command  = 0x00,
        Response = 0x01,
        Event    = 0x02
    }

    public enum InformationType : byte
    {
        RequestAudioLevels = 0x00,
    }

    public enum CommonMessageType : byte
    {
        Connected             = 0x00,
        AudioLevels           = 0x01,
        FirmwareVersionsEvent = 0x02
    }

    /// <summary>
    /// Message types of the Conference service. AudioInputGainReportArgs handles
    /// ConferenceAudioInputGain and ConferenceAudioOutputGain alike when the message holds a single
    /// byte.
    /// </summary>
    public enum ConferenceMessageType : byte
    {
        AudioTallies       = 0x00,
        VideoTallies       = 0x01,
        InStatusChange     = 0x02,
        MicFailure         = 0x03,
        ButtonAction       = 0x04,
        AudioMuteReport    = 0x05,
        AudioInputTalk     = 0x07,
        ConferenceNameRequest = 0x08,
        ConferenceAudioInputGain = 0x09,
        ConferenceAudioOutputGain = 0X0A,
        ConferenceAudioOutputAttenuation = 0x0B,
        ConferenceInputsAttenuation = 0x0D,
        AudioInputTypeResponse = 0x10,
        VideoAssignmentResponse = 0x11,
        LpfResponse = 0x12,
        HpfResponse = 0x13,
        PhantomResponse = 0x14,
        CommonModeResponse = 0x15,
        CommonModeRejectionResponse = 0x16,
        AdaptiveNoiseIntervalResponse = 0x17,
        ConferenceNoiseAttenuation = 0x18,
        OutputInputEnableResponse = 0x19,
        OutputInputAttenuationResponse = 0x1A,
        PickupPatternRequest = 0x1c,
        MicrophoneActionRequest = 0x20,
        ChannelIndicatorEnableResponse = 0x21,
        ColorPatternResponse = 0x22,
        RecordColorResponse = 0x23,
        VideoControlResponse = 0x24,
        VideoOutResponse = 0x25,
        CommonRgbResponse = 0x26,
        GoodPracticeResponse = 0x2A,
        ClearForChanges = 0x80
    }

    /// <summary>
    /// Message types of the Profile service, which moves a profile in numbered segments.
    /// </summary>
    public enum ProfileMessageType : byte
    {
        RequestProfileDownload = 0x00,
        ProfileSegmentUpload           = 0x01,
        ProfileInitializedEvent = 0x03,
        ProfileDownloadStart = 0x80,
        ProfileSegmentDownload = 0x81,
        ProfileSegmentDownloadReply = 0x82,
        ReadyForDownload = 0x83,
        RequestProfileUpload = 0x84,
        Reset = 0xFF
    }

    /// <summary>
    /// Status byte of profile replies; the enum is int-based, so the args cast the data byte to it,
    /// and StatusProcessing uses 0xFF.
    /// </summary>
    public enum StatusResponse
    {
        StatusSuccess = 0x00,
        StatusChecksumFail = 0x01,
        StatusNoUsbDevice = 0x02,
        StatusProcessing = 0xFF
    }

    public enum RgbColors : byte
    {
        Red = 0,
        Green = 1,
        Blue = 2
    }

    public enum MessageIndicators : byte
    {
        Info,
        Error,
        Warning
    }

    /// <summary>
    /// Error codes read from error events and responses; values that are not listed, such as 0x0B
    /// to 0x0D, cast to unnamed members.
    /// </summary>
    public enum ErrorCode : byte
    {
        Undefined,
        NoError                 = 0x00,
        ProfileSegmentFail      = 0x01,
        VersionNotCompatible    = 0x02,
        ProfileNotCompatible    = 0x03,
        NoTeamSelected          = 0x04,
        IncorrectAudioOutputOrInput   = 0x05,
        IncorrectAudioInput     = 0x06,
        IncorrectAudioOutput    = 0x07,
        IncorrectVideoInput     = 0x08,
        IncorrectVideoOutput    = 0x09,
        IncorrectChannelNumber  = 0x0A,
        UsbNotPresent           = 0x0E,
        IncorrectMessage        = 0xFF
    }

    /// <summary>
    /// Type of an audio input, as its profile byte holds it.
    /// </summary>
    public enum AudioInputType : byte
    {
        /// <summary>
        /// Same numbering as HIDMixers AudioInputTypes: EVTEVOMic is 0, OtherMic shares 1 with
        /// Wireless, and Line is 2.
        /// </summary>
        EVTEVOMic = 0,
        OtherMic = 1,
        Line = 2
    }
}
