namespace EVTEVO.Mixers.HIDMixers
{
    /// <summary>
    /// Byte values for pickup patterns. Casting does not validate, so bytes above 31 produce
    /// unnamed values.
    /// </summary>
    public enum PickupPatterns : byte
    {
        P1From0Deg = 0,
        P1From60Deg = 1,
        P1From300Deg = 2,
        P1From270Deg = 3,
        P1From275Deg = 4,
        P1From90Deg = 5,
        P1From85Deg = 6,
        P1From95Deg = 7,
        P1From240Deg = 8,
        P1From245Deg = 9,
        MaxwellMix0 = 10,
        MaxwellMix1 = 11,
        RaTrack0 = 12,
        RaTrack1 = 13,
        ConferenceBoardDesk = 14,
        ConferenceBoardGuest = 15,
        ConferenceBoardCenter = 16,
        ConferenceBoardFed = 17,
        ConferenceBoardGov = 18,
        ConferenceBoardOmni = 19,
        HornAppAudiences4or5 = 20,
        SweetSpot = 21,
        UmbrellaCluster = 22,
        Cardioid = 23,
        MixedCardioidMaxwell_CM5 = 24,
        MixedCardioidMaxwell_X4 = 25,
        MixedCardioidMaxwell_CM2 = 26,
        OmniModeWithPresenterOverride_CM7 = 27,
        OmniMode = 28,
        Unknown = 29,
        Shotgun = 30,
        OmniDirectional = 31
    }
    /// <summary>
    /// Microphone actions. Disable and Enable sit at 0xFE and 0xFF, apart from the 0 to 10 range.
    /// </summary>
    public enum MicActions : byte
    {
        Mute = 0,
        UnMute = 1,
        Select = 2,
        UnSelect = 3,
        SelectWithMute = 4,
        SelectWithUnMute = 5,
        PushToMute = 6,
        HoldToMute = 7,
        PushToTalk = 8,
        HoldToTalk = 9,
        Record = 10,
        Disable = 0xfe,
        Enable = 0xff
    }

    /// <summary>
    /// Command IDs, the first byte of every command and reply. Replies carry the ID of the
    /// command they answer; CommandError and MicrophoneFailureEvent come from the mixer alone.
    /// </summary>
    public enum HIDCommandIDs : byte
    {
        GetFirmwareVersion = 0x01,
        GetUpgradeStatus = 0x02,
        GetStatus = 0x03,
        GetProfile = 0x04,
        SetProfile = 0x05,
        Save = 0x06,
        EnableDemoMode = 0x07,
        SetGlobalMute = 0x08,
        SetPlaybackMode = 0x09,
        SetFrontPanelLEDBrightness = 0x0A,
        SetCommonModeRejection = 0x0B,
        SetMicrophoneActivationLevel = 0x0C,
        GetMicrophoneFailuresStatus = 0x0D,
        MicrophoneFailureEvent = 0x0E,
        SetHPF = 0x10,
        GetHPF = 0x11,
        SetLPF = 0x12,
        GetLPF = 0x13,
        SetOutputAttenuation = 0x14,
        SetInputOutputEnable = 0x15,
        SetInputOutputAttenuation = 0x16,
        SetUSBInputOutputEnable = 0x17,
        SetHeadphonesMuting = 0x18,
        GetHeadphonesMuting = 0x19,
        SetUSBInputHeadphonesEnable = 0x1A,
        SetInputEnable = 0x20,
        GetInputEnable = 0x21,
        GetInputGain = 0x22,
        SetInputType = 0x23,
        GetInputType = 0x24,
        SetPreampGain = 0x25,
        GetPreampGain = 0x26,
        SetButtonAction = 0x27,
        GetButtonAction = 0x28,
        GetInputMuting = 0x29,
        SetIndicatorEnable = 0x30,
        GetIndicatorEnable = 0x31,
        SetMicLEDPattern = 0x32,
        GetMicLEDPattern = 0x33,
        SetBuzzerEnable = 0x34,
        GetBuzzerEnable = 0x35,
        SetBuzzerPattern = 0x36,
        GetBuzzerPattern = 0x37,
        CommandError = 0x7F
    }

    /// <summary>
    /// Result code in Data[0] of a CommandError reply. The two tools spell the codes differently;
    /// each spelling names the same value.
    /// </summary>
    public enum SuccessCodes : byte
    {
        Success = 0,
        GENERAL_FAILURE = 1,
        SAVE_FAILURE = 2,
        INVALID_COMMAND = 3,
        INVALID_PARAMETER = 4,
        INVALID_CHECKSUM = 5,
        INVALID_PROFILE_SIZE = 6,
        Failure = GENERAL_FAILURE,
        ProfileWriteFailure = SAVE_FAILURE,
        InvalidCommand = INVALID_COMMAND,
        InvalidParameter = INVALID_PARAMETER,
        InvalidChecksum = INVALID_CHECKSUM,
        ProfileSizeInvalid = INVALID_PROFILE_SIZE
    }

    /// <summary>
    /// Input types, numbered as the mixer's own input type list (P306AudioInputTypes). Wired is
    /// the wired EVTEVO device, the one type whose pickup pattern and button can be set.
    /// </summary>
    public enum AudioInputTypes : byte
    {
        EVTEVOMic = 0,
        Wireless = 1,
        Line = 2,
        Wired = EVTEVOMic
    }

    /// <summary>
    /// High-pass filter corners, with the values and names of the P412 HPF list.
    /// </summary>
    public enum HighPassFilterValues : byte
    {
        [System.ComponentModel.Description("20Hz")]
        HighPass_20hz = 0,
        [System.ComponentModel.Description("63Hz")]
        HighPass_63hz = 1,
        [System.ComponentModel.Description("200Hz")]
        HighPass_200hz = 2,
        [System.ComponentModel.Description("315Hz")]
        HighPass_315hz = 3,
        [System.ComponentModel.Description("80Hz")]
        EightyHz = 4
    }

    /// <summary>
    /// Low-pass filter corners, with the values and names of the P412 LPF list.
    /// </summary>
    public enum LowPassFilterValues : byte
    {
        [System.ComponentModel.Description("3.4KHz")]
        LowPass_3Point4Khz = 0,
        [System.ComponentModel.Description("6.3KHz")]
        LowPass_6Point3Khz = 1,
        [System.ComponentModel.Description("12KHz")]
        LowPass_12Khz = 2,
        [System.ComponentModel.Description("16KHz")]
        LowPass_16Khz = 3,
        [System.ComponentModel.Description("20KHz")]
        LowPass_20Khz = 4,
        [System.ComponentModel.Description("7KHz")]
        SevenKHz = 5
    }

    /// <summary>
    /// Default colour of an input's microphone; the default profile gives input i colour i.
    /// </summary>
    public enum DefaultColors : byte
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5
    }

    /// <summary>
    /// Data[0] of the upgrade status reply.
    /// </summary>
    public enum UpgradeStatus : byte
    {
        None = 0,
        LastUpdateFailure = 1
    }

    /// <summary>
    /// One microphone's firmware update status in the upgrade status reply.
    /// </summary>
    public enum MicUpdateStatus : byte
    {
        None = 0,
        Failed = 1
    }
}
