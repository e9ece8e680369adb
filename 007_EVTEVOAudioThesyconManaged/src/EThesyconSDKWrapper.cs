/*
 * Defines the managed types that carry data to and from the Thesycon USB audio SDK. It holds enums
 * for run modes, DFU progress, notifications, audio-class selectors, request codes, streaming
 * modes, device flags and status codes. The structs are laid out for marshalling into native
 * memory. TSTATUS_Exception turns a status value into readable text. The structs marshal field by
 * field in declaration order, so reordering, retyping or resizing a field shifts every later
 * offset. TSTATUS_Exception accepts either a raw Int32 status or a TSTATUS_Codes value and
 * resolves both to one of the fixed messages in GetCodeMessage.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio.ThesyconManaged
{
    /// <summary>
    /// The mode in which the device is currently run.
    /// </summary>
    public enum TUsbAudioDeviceRunMode
    {
        /// <summary>
        /// The device is running in normal application mode.
        /// </summary>
        DeviceRunMode_APP = 0,
        /// <summary>
        /// The device is in upload mode, and may export or update the firmware.
        /// </summary>
        DeviceRunMode_DFU = 1
    }

    /// <summary>
    /// The current state of the DFU-process.
    /// </summary>
    public enum TUsbAudioDfuProcState : int
    {
        /// <summary>
        /// No DFU-process is running.
        /// </summary>
        DfuProcState_Idle = 0,
        /// <summary>
        /// Initializing the DFU-process.
        /// </summary>
        DfuProcState_Initializing = 1,
        /// <summary>
        /// Entering DFU-Mode.
        /// </summary>
        DfuProcState_EnteringDfuMode = 2,
        /// <summary>
        /// The DFU-process is running.
        /// </summary>
        DfuProcState_InProgress = 3,
        /// <summary>
        /// Entering devices to application-mode.
        /// </summary>
        DfuProcState_EnteringAppMode = 4,
        /// <summary>
        /// DFU-process has successfully finished.
        /// </summary>
        DfuProcState_Finished = 5,
        /// <summary>
        /// DFU-process has failed.
        /// </summary>
        DfuProcState_Failed = 6
    }

    /// <summary>
    /// Type of notification event.
    /// </summary>
    public enum TUsbAudioNotifyEvent
    {
        /// <summary>
        /// Device-update sample rate changed.
        /// </summary>
        NotifyEvent_SampleRateChanged = 0,
        /// <summary>
        /// Device-update stream format changed.
        /// </summary>
        NotifyEvent_StreamFormatChanged = 1,
        /// <summary>
        /// Device-update AC-node interrupt.
        /// </summary>
        NotifyEvent_AcNodeInterrupt = 2,
        /// <summary>
        /// Device-update volume changed.
        /// </summary>
        NotifyEvent_VolumeChanged = 3,
        /// <summary>
        /// Device-update mute changed.
        /// </summary>
        NotifyEvent_MuteChanged = 4
    }

    /// <summary>
    /// This identifies the message type for the currently supported
    /// Audio Class 1.0 controls.
    /// </summary>
    public enum AudioControlSelectors : byte
    {
        /// <summary>
        /// Selector values restart at zero in every group, so many members share one byte value:
        /// 0x01, for example, is both SAM_FREQ_CONTROL and MUTE_CONTROL. A number read back and
        /// cast to this enum cannot tell which group it came from, and ToString may return any of
        /// the names that carry that value.
        /// </summary>
        TUSB_CLS_AUDIO_CS_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_CS_SAM_FREQ_CONTROL = 0x01,
        TUSB_CLS_AUDIO_CS_CLOCK_VALID_CONTROL = 0x02,

        TUSB_CLS_AUDIO_CX_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_CX_CLOCK_SELECTOR_CONTROL = 0x01,

        TUSB_CLS_AUDIO_CM_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_CM_NUMERATOR_CONTROL = 0x01,
        TUSB_CLS_AUDIO_CM_DENOMINATOR_CONTROL = 0x02,

        TUSB_CLS_AUDIO_TE_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_TE_COPY_PROTECT_CONTROL = 0x01,
        TUSB_CLS_AUDIO_TE_CONNECTOR_CONTROL = 0x02,
        TUSB_CLS_AUDIO_TE_OVERLOAD_CONTROL = 0x03,
        TUSB_CLS_AUDIO_TE_CLUSTER_CONTROL = 0x04,
        TUSB_CLS_AUDIO_TE_UNDERFLOW_CONTROL = 0x05,
        TUSB_CLS_AUDIO_TE_OVERFLOW_CONTROL = 0x06,
        TUSB_CLS_AUDIO_TE_LATENCY_CONTROL = 0x07,

        TUSB_CLS_AUDIO_MU_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_MU_MIXER_CONTROL = 0x01,
        TUSB_CLS_AUDIO_MU_CLUSTER_CONTROL = 0x02,
        TUSB_CLS_AUDIO_MU_UNDERFLOW_CONTROL = 0x03,
        TUSB_CLS_AUDIO_MU_OVERFLOW_CONTROL = 0x04,
        TUSB_CLS_AUDIO_MU_LATENCY_CONTROL = 0x05,

        TUSB_CLS_AUDIO_SU_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_SU_SELECTOR_CONTROL = 0x01,
        TUSB_CLS_AUDIO_SU_LATENCY_CONTROL = 0x02,

        /// <summary>
        /// The mute, volume and tone selectors in this group run 0x01 through 0x10 without gaps.
        /// That is the longest group, and so the largest selector value in the enum.
        /// </summary>
        TUSB_CLS_AUDIO_FU_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_FU_MUTE_CONTROL = 0x01,
        TUSB_CLS_AUDIO_FU_VOLUME_CONTROL = 0x02,
        TUSB_CLS_AUDIO_FU_BASS_CONTROL = 0x03,
        TUSB_CLS_AUDIO_FU_MID_CONTROL = 0x04,
        TUSB_CLS_AUDIO_FU_TREBLE_CONTROL = 0x05,
        TUSB_CLS_AUDIO_FU_GRAPHIC_EQUALIZER_CONTROL = 0x06,
        TUSB_CLS_AUDIO_FU_AUTOMATIC_GAIN_CONTROL = 0x07,
        TUSB_CLS_AUDIO_FU_DELAY_CONTROL = 0x08,
        TUSB_CLS_AUDIO_FU_BASS_BOOST_CONTROL = 0x09,
        TUSB_CLS_AUDIO_FU_LOUDNESS_CONTROL = 0x0A,
        TUSB_CLS_AUDIO_FU_INPUT_GAIN_CONTROL = 0x0B,
        TUSB_CLS_AUDIO_FU_INPUT_GAIN_PAD_CONTROL = 0x0C,
        TUSB_CLS_AUDIO_FU_PHASE_INVERTER_CONTROL = 0x0D,
        TUSB_CLS_AUDIO_FU_UNDERFLOW_CONTROL = 0x0E,
        TUSB_CLS_AUDIO_FU_OVERFLOW_CONTROL = 0x0F,
        TUSB_CLS_AUDIO_FU_LATENCY_CONTROL = 0x10,

        TUSB_CLS_AUDIO_XU_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_XU_ENABLE_CONTROL = 0x01,
        TUSB_CLS_AUDIO_XU_CLUSTER_CONTROL = 0x02,
        TUSB_CLS_AUDIO_XU_UNDERFLOW_CONTROL = 0x03,
        TUSB_CLS_AUDIO_XU_OVERFLOW_CONTROL = 0x04,
        TUSB_CLS_AUDIO_XU_LATENCY_CONTROL = 0x05,

        TUSB_CLS_AUDIO_AS_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO_AS_ACT_ALT_SETTING_CONTROL = 0x01,
        TUSB_CLS_AUDIO_AS_VAL_ALT_SETTING_CONTROL = 0x02,
        TUSB_CLS_AUDIO_AS_AUDIO_DATA_FORMAT_CONTROL = 0x03,

        /// <summary>
        /// The two endpoint groups are split by class version and disagree on meaning: 0x01 is
        /// SAMPLING_FREQ in the AUDIO10 group but PITCH in the AUDIO20 group. The class version
        /// must be known before a raw endpoint selector can be interpreted.
        /// </summary>
        TUSB_CLS_AUDIO10_EP_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO10_EP_SAMPLING_FREQ_CONTROL = 0x01,
        TUSB_CLS_AUDIO10_EP_PITCH_CONTROL = 0x02,

        TUSB_CLS_AUDIO20_EP_CONTROL_UNDEFINED = 0x00,
        TUSB_CLS_AUDIO20_EP_PITCH_CONTROL = 0x01,
        TUSB_CLS_AUDIO20_EP_DATA_OVERRUN_CONTROL = 0x02,
        TUSB_CLS_AUDIO20_EP_DATA_UNDERRUN_CONTROL = 0x03
    }

    /// <summary>
    /// This identifies the message type for the supported request codes
    /// for Audio Class 1.0 and Audio Class 2.0 compliant devices.
    /// </summary>
    public enum AudioRequestCodes : byte
    {
        /// <summary>
        /// Zero is shared by both protocol versions as the undefined request.
        /// </summary>
        TUSB_CLS_AUDIO_REQ_CODE_UNDEFINED = 0x00,

        // Audio Class 1.0 control requests
        TUSB_CLS_AUDIO10_REQ_SET_CUR = 0x01,
        /// <summary>
        /// In the 1.0 codes each GET code is its SET code with bit 0x80 added: SET_CUR 0x01 becomes
        /// GET_CUR 0x81, and SET_RES 0x04 becomes GET_RES 0x84.
        /// </summary>
        TUSB_CLS_AUDIO10_REQ_GET_CUR = 0x81,
        TUSB_CLS_AUDIO10_REQ_SET_MIN = 0x02,
        TUSB_CLS_AUDIO10_REQ_GET_MIN = 0x82,
        TUSB_CLS_AUDIO10_REQ_SET_MAX = 0x03,
        TUSB_CLS_AUDIO10_REQ_GET_MAX = 0x83,
        TUSB_CLS_AUDIO10_REQ_SET_RES = 0x04,
        TUSB_CLS_AUDIO10_REQ_GET_RES = 0x84,
        TUSB_CLS_AUDIO10_REQ_SET_MEM = 0x05,
        TUSB_CLS_AUDIO10_REQ_GET_MEM = 0x85,
        /// <summary>
        /// GET_STAT at 0xFF does not follow the SET-plus-0x80 pattern, because there is no SET_STAT
        /// partner.
        /// </summary>
        TUSB_CLS_AUDIO10_REQ_GET_STAT = 0xFF,
        // Audio Class 2.0 control requests
        TUSB_CLS_AUDIO20_REQ_CURRENT = 0x01,
        /// <summary>
        /// The 2.0 codes 0x01 to 0x03 reuse the numbers of the 1.0 SET_CUR, SET_MIN and SET_MAX. A
        /// request byte therefore only has meaning together with the device's audio class version.
        /// </summary>
        TUSB_CLS_AUDIO20_REQ_RANGE = 0x02,
        TUSB_CLS_AUDIO20_REQ_MEMORY = 0x03
    }

    /// <summary>
    /// Sequential layout with the Unicode charset makes the 128-character name an inline block of
    /// 256 bytes. With default packing the offsets are: three uints at 0, 4 and 8; two bytes at 12
    /// and 13; Int16 min, max and step at 14, 16 and 18; the name at 20; Reserved at 276. The total
    /// size is 340 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TUsbAudioChannelProperty
    {
        /// <summary>
        /// Zero-based or one-based numbering is not set here. The value is passed through as the
        /// native side reports it.
        /// </summary>
        public uint channelIndex;
        /// <summary>
        /// This is kept as a uint rather than a bool, so callers compare it themselves.
        /// </summary>
        public uint isInput;
        public uint flags;
        /// <summary>
        /// These two bytes carry the same featureUnitId and featureUnitLogicalChannel pair as
        /// TUsbAudioNotifyVolumeChange.
        /// </summary>
        public byte featureUnitId;
        public byte featureUnitLogicalChannel;
        /// <summary>
        /// The range limits are signed 16-bit values and the step is unsigned. With min -100, max 0
        /// and step 5, the range holds 21 distinct values.
        /// </summary>
        public Int16 volumeRangeMin, volumeRangeMax;
        public UInt16 volumeRangeStep;
        /// <summary>
        /// ByValTStr stores the string inline and null-terminated. A name of 128 characters or more
        /// is cut to fit when the struct is copied to native memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string channelNameString;
        /// <summary>
        /// The 16 reserved uints take 64 bytes inline. A default-constructed struct leaves this
        /// array null, since the struct has no constructor that allocates it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public uint[] Reserved;
    }

    /// <summary>
    /// The layout follows the same pattern as the channel property: three uints fill bytes 0 to 11,
    /// the 256-byte Unicode name follows at 12, and the 64-byte Reserved block at 268. The total is
    /// 332 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TUsbAudioStreamFormat
    {
        public uint formatId;
        public uint bitsPerSample;
        /// <summary>
        /// The native side supplies this count together with bitsPerSample. Their product gives the
        /// bits in one sample frame, for example 2 channels × 24 bits = 48 bits.
        /// </summary>
        public uint numberOfChannels;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string formatNameString;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public uint[] Reserved;
    }

    /// <summary>
    /// Three signed 16-bit values with no padding give 6 bytes. This matches the signed type of the
    /// volume ranges in TUsbAudioChannelProperty.
    /// </summary>
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct T_UsbClsAudio20_AC_Range2ByteS 
    {
        public Int16 wMin, wMax, wRes;
    }
    /// <summary>
    /// The block is an unsigned count at offset 0 followed by the range array at offset 2. The
    /// total is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct T_UsbClsAudio20_AC_RangeBlock2ByteS
    {
        /// <summary>
        /// This counts sub-ranges, but the array below is sized for exactly one. Marshalling this
        /// struct copies only the first range, so any further sub-ranges counted here are not part
        /// of it.
        /// </summary>
        public UInt16 wNumSubRanges ;

        /// <summary>
        /// SizeConst = 1 fixes the inline array at one element of 6 bytes, whatever wNumSubRanges
        /// says.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
        public T_UsbClsAudio20_AC_Range2ByteS[] Range;
    }

    /// <summary>
    /// Sub-structure containing driver API.
    /// </summary>
    public struct TUsbAudioDriverInfo
    {
        /// <summary>
        /// There is no StructLayout attribute here. C# structs default to sequential layout, so the
        /// six uints still sit at offsets 0 to 20 in a 24-byte block.
        /// </summary>
        public uint apiVersionMajor;
        public uint apiVersionMinor;
        public uint driverVersionMajor;
        public uint driverVersionMinor;
        public uint driverVersionSub;
        /// <summary>
        /// The bits in this value are not described by any enum here.
        /// </summary>
        public uint flags;
    }

    /// <summary>
    /// Describes a Volume change occured via AC-speciffic request.
    /// </summary>
    public struct TUsbAudioNotifyVolumeChange
    {
        /// <summary>
        /// Two bytes followed by a signed short give a 4-byte struct with no padding.
        /// </summary>
        public byte featureUnitId;
        public byte featureUnitLogicalChannel;
        /// <summary>
        /// This is signed 16-bit, the same type as volumeRangeMin and volumeRangeMax, so it can be
        /// compared directly against a channel's range.
        /// </summary>
        public short newValue;
    }

    /// <summary>
    /// Type of AUDIO clock source.
    /// </summary>
    public enum TUsbAudioClockSourceType : int
    {
        /// <summary>
        /// The clock source is external clocked. Sample rate can not be changed.
        /// </summary>
        ClockSourceType_External = 0,
        /// <summary>
        /// The clock source is internal fix. Sample rate can not be changed.
        /// </summary>
        ClockSourceType_InternalFixed = 1,
        /// <summary>
        /// The clock source is internal variable. Sample rate can be changed to predefined state by index.
        /// </summary>
        ClockSourceType_InternalVariable = 2,
        /// <summary>
        /// The clock source is internal programmable. Sample rate can be changed to any value within a predefined range.
        /// </summary>
        ClockSourceType_InternalProgrammable = 3
    }

    /// <summary>
    /// The offsets are five uints at 0 to 16, the 256-byte Unicode name at 20, the int-sized enum
    /// at 276, externalSampleRate at 280 and flags at 284. The total is 288 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TUsbAudioClockSource
    {
        public uint clockSourceId;
        public uint clockSourceUnitId;
        public uint clockSelectorPinNumber;
        /// <summary>
        /// This is a uint, not a bool, so callers test it themselves against zero or a nonzero
        /// value.
        /// </summary>
        public uint clockIsValid;
        public uint sampleRate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string clockNameString;
        /// <summary>
        /// TUsbAudioClockSourceType is declared as int, so it marshals as 4 bytes. Its comments
        /// state that only the InternalVariable and InternalProgrammable types allow a sample-rate
        /// change.
        /// </summary>
        public TUsbAudioClockSourceType clockSourceType;
        public uint externalSampleRate;
        public uint flags;
    }

    /// <summary>
    /// Three uints take 12 bytes, and the three 256-byte Unicode strings run from 12 to 780. flags
    /// sits at 780, for a total of 784 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TUsbAudioDeviceProperties
    {
        public uint usbVendorId;
        public uint usbProductId;
        public uint usbRevisionId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string serialNumberString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string manufacturerString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string productString;
        /// <summary>
        /// This field is a uint while DeviceFlags is int-based, so testing a bit needs a cast.
        /// </summary>
        public uint flags;
    }

    /// <summary>
    /// Each value is a distinct single bit (0x1, 0x2, 0x10, 0x20, 0x100 and 0x200), so several can
    /// be set in one value and tested with a bitwise AND. For example, 0x0302 has HIGH_SPEED,
    /// AUDIOCLASS10 and AUDIOCLASS20 set. The enum lacks [Flags], so ToString on a combined value
    /// prints the number, not the names.
    /// </summary>
    public enum DeviceFlags
    {
        /// <summary>
        /// Yes/No, controller hub capable of 'high-speed' USB.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_HIGH_SPEED_SUPPORTED = 0x0001,
        /// <summary>
        /// Yes/No, device is running at high-speed usb.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_HIGH_SPEED = 0x0002,
        /// <summary>
        /// Yes/No, always "false" for boot devices.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_DFU_SUPPORTED = 0x0010,
        /// <summary>
        /// Yes/No, audio DSP-plugin design found.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_DSP_PLUGIN_PRESENT = 0x0020,
        /// <summary>
        /// Yes/No, audio class 1.0 protocol supported.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_AUDIOCLASS10_SUPPORTED = 0x0100,
        /// <summary>
        /// Yes/No, audio class 2.0 protocol supported.
        /// </summary>
        TUSBAUDIO_DEVPROP_FLAG_AUDIOCLASS20_SUPPORTED = 0x0200
    }

    /// <summary>
    /// These are byte-sized single bits that can be ORed together: NO_REBOOT | ENUM_AFTER_REBOOT is
    /// 0x30. Without [Flags], a combined value prints as a number.
    /// </summary>
    public enum DFUUpdateFlags : byte
    {
        /// <summary>
        /// This sits in the low nibble, apart from the two reboot-related bits at 0x10 and 0x20.
        /// </summary>
        TUSBAUDIO_FLAG_UPLOADED_IMAGE = 0x01,
        TUSBAUDIO_FLAG_NO_REBOOT = 0x10,
        TUSBAUDIO_FLAG_ENUM_AFTER_REBOOT = 0x20
    }

    /// <summary>
    /// Operating mode of USB streaming.
    /// </summary>
    public enum TUsbAudioUsbStreamingMode : int
    {
        /// <summary>
        /// Use 1 ms USB streaming interval (compatible with Native Instruments devices).
        /// </summary>
        UsbStreamingMode_MinLat = 1,
        /// <summary>
        /// Use 2 ms USB streaming interval.
        /// </summary>
        UsbStreamingMode_LowLat = 2,
        /// <summary>
        /// Use 4 ms USB streaming interval (recommended by Steinberg).
        /// </summary>
        UsbStreamingMode_Standard = 4,
        /// <summary>
        /// Use 8 ms USB streaming interval.
        /// </summary>
        UsbStreamingMode_Relaxed = 8,
        /// <summary>
        /// Use 12 ms USB streaming interval.
        /// </summary>
        UsbStreamingMode_Reliable = 12,
        /// <summary>
        /// Use 16 ms USB streaming interval.
        /// </summary>
        UsbStreamingMode_Safe = 16,
        /// <summary>
        /// Use 32 ms USB streaming interval.
        /// </summary>
        UsbStreamingMode_ExtraSafe = 32
    }

    /// <summary>
    /// Operating mode of device streaming electrical interface.
    /// </summary>
    public enum TUsbAudioDeviceStreamingMode : int
    {
        /// <summary>
        /// Reserved.
        /// </summary>
        DeviceStreamingMode_reserved = 0,
        /// <summary>
        /// Keep I2S and S/P-DIF interface blocked when USB streaming is running.
        /// </summary>
        DeviceStreamingMode_PowerSaver = 1,
        /// <summary>
        /// Keep I2S and S/P-DIF interface always on. This guarantees sample clock synchronization.
        /// </summary>
        DeviceStreamingMode_AlwaysOn = 2,
        /// <summary>
        /// Upper limit of valid entries.
        /// </summary>
        DeviceStreamingMode_last = 3
    }

    /// <summary>
    /// The codes are grouped in blocks by their upper digit (0x00, 0x20, 0x30 and so on up to
    /// 0x90), with unused values between blocks. Casting an arbitrary int can therefore produce a
    /// value with no name, which GetCodeMessage sends to its default text.
    /// </summary>
    public enum TSTATUS_Codes : int 
    {
        /// <summary>
        /// Zero is also default(TSTATUS_Codes), so an unset field of this type reads as success.
        /// DFUOperationStatus explicitly starts its completion status at Unknown to avoid that.
        /// </summary>
        TSTATUS_SUCCESS                         = 0x00000000,
        TSTATUS_FAILED                          = 0x00000001,
        TSTATUS_INTERNAL_ERROR                  = 0x00000002,
        TSTATUS_TIMEOUT                         = 0x00000003,
        TSTATUS_REJECTED                        = 0x00000004,
        TSTATUS_ABORTED                         = 0x00000005,
        TSTATUS_IN_USE                          = 0x00000006,
        TSTATUS_BUSY                            = 0x00000007,
        TSTATUS_ALREADY_DONE                    = 0x00000008,
        TSTATUS_PENDING                         = 0x00000009,

        /// <summary>
        /// Resource-shortage codes start a new block at 0x20. Nothing is assigned between 0x0A and
        /// 0x1F.
        /// </summary>
        TSTATUS_NO_MEMORY                       = 0x00000020,
        TSTATUS_NO_RESOURCES                    = 0x00000021,
        TSTATUS_NO_MORE_ITEMS                   = 0x00000022,
        TSTATUS_NO_DEVICES                      = 0x00000023,

        TSTATUS_NOT_SUPPORTED                   = 0x00000030,
        TSTATUS_NOT_POSSIBLE                    = 0x00000031,
        TSTATUS_NOT_ALLOWED                     = 0x00000032,

        /// <summary>
        /// The open and availability codes continue the 0x30 block directly after NOT_ALLOWED,
        /// without starting a new block.
        /// </summary>
        TSTATUS_NOT_OPENED                      = 0x00000033,
        TSTATUS_NOT_AVAILABLE                   = 0x00000034,
        TSTATUS_INSTANCE_NOT_AVAILABLE          = 0x00000035,
        TSTATUS_NOT_INITIALIZED                 = 0x00000036,

        /// <summary>
        /// This block of argument and state errors is the largest, running 0x40 through 0x4A.
        /// </summary>
        TSTATUS_INVALID_IOCTL                   = 0x00000040,
        TSTATUS_INVALID_PARAMETER               = 0x00000041,
        TSTATUS_INVALID_LENGTH                  = 0x00000042,
        TSTATUS_INVALID_BUFFER_SIZE             = 0x00000043,
        TSTATUS_INVALID_INBUF_SIZE              = 0x00000044,
        TSTATUS_INVALID_OUTBUF_SIZE             = 0x00000045,
        TSTATUS_INVALID_TYPE                    = 0x00000046,
        TSTATUS_INVALID_INDEX                   = 0x00000047,
        TSTATUS_INVALID_HANDLE                  = 0x00000048,
        TSTATUS_INVALID_DEVICE_STATE            = 0x00000049,
        TSTATUS_INVALID_DEVICE_CONFIG           = 0x0000004a,

        TSTATUS_INVALID_DESCRIPTOR              = 0x00000050,
        TSTATUS_INVALID_FORMAT                  = 0x00000051,
        TSTATUS_INVALID_CONFIGURATION           = 0x00000052,
        TSTATUS_INVALID_MODE                    = 0x00000053,
        TSTATUS_INVALID_FILE                    = 0x00000054,

        /// <summary>
        /// This block covers values received that did not match what was expected, from 0x60 to
        /// 0x64.
        /// </summary>
        TSTATUS_VERSION_MISMATCH                = 0x00000060,
        TSTATUS_LENGTH_MISMATCH                 = 0x00000061,
        TSTATUS_MAGIC_MISMATCH                  = 0x00000062,
        TSTATUS_VALUE_UNKNOWN                   = 0x00000063,
        TSTATUS_UNEXPECTED_DEVICE_RESPONSE      = 0x00000064,

        /// <summary>
        /// The 0x70 block covers the device's presence and state, and buffer sizing.
        /// </summary>
        TSTATUS_ENUM_REQUIRED                   = 0x00000070,
        TSTATUS_DEVICE_REMOVED                  = 0x00000071,
        TSTATUS_DEVICES_EXIST                   = 0x00000072,
        TSTATUS_WRONG_DEVICE_STATE              = 0x00000073,
        TSTATUS_BUFFER_TOO_SMALL                = 0x00000074,

        TSTATUS_REGISTRY_ACCESS_FAILED          = 0x00000080,
        TSTATUS_OBJECT_NOT_FOUND                = 0x00000081,
        TSTATUS_NOT_IN_HIGH_SPEED_MODE          = 0x00000082,
        TSTATUS_WRONG_DIRECTION                 = 0x00000083,
        TSTATUS_PARAMETER_REJECTED              = 0x00000084,
        TSTATUS_ALREADY_OPEN                    = 0x00000085,

        /// <summary>
        /// The file I/O codes at 0x90 are the highest SDK codes. Only Unknown is larger.
        /// </summary>
        TSTATUS_OPEN_FILE_FAILED                = 0x00000090,
        TSTATUS_READ_FILE_FAILED                = 0x00000091,
        TSTATUS_WRITE_FILE_FAILED               = 0x00000092,

        /// <summary>
        /// At 0xFFF, this value lies outside every block. DFUOperationStatus uses it to mark an
        /// operation still in progress, and GetCodeMessage has no case for it, so it yields the
        /// default message.
        /// </summary>
        Unknown                                 = 0xFFF     // ** This is not a TUSBAUDIO_SDK.ERRCODE **
    }

    /// <summary>
    /// Send well-known status return codes defined in the TUSBAUDIO_SDK.ERRCODE enumeration.
    /// </summary>
    public class TSTATUS_Exception : Exception
    {
        // Initialization.
        public TSTATUS_Exception(Int32 status)
            : base(GetCodeMessage(ThesyconSDKWrapper.GetStatusCode(status)))
        {
            // The raw Int32 is kept even when it maps to no named code. The message, however, is
            // built from ThesyconSDKWrapper.GetStatusCode's result, passed to GetCodeMessage.
            this.Status = status;
        }
        /// <summary>
        /// This overload skips the conversion step and looks up the message for the enum value
        /// directly.
        /// </summary>
        public TSTATUS_Exception(TSTATUS_Codes statusCode)
            : base(GetCodeMessage(statusCode))
        {
            // The enum is stored as its int value, so StatusCode later converts it back through
            // GetStatusCode.
            this.Status = (Int32)statusCode;
        }
        /// <summary>
        /// The caller's message replaces the fixed table text, while Status still carries the code
        /// for programmatic checks.
        /// </summary>
        public TSTATUS_Exception(string message, Int32 status)
            : base(message)
        {
            this.Status = status;
        }
        /// <summary>
        /// As above, except the code comes in as the enum and is widened to Int32 for storage.
        /// </summary>
        public TSTATUS_Exception(string message, TSTATUS_Codes statusCode)
            : base(message)
        {
            this.Status = (Int32)statusCode;
        }

        // Properties
        public Int32 Status { get; set; }
        /// <summary>
        /// Nothing is stored for this property. It is recomputed from Status on every read, so
        /// changing Status changes it as well.
        /// </summary>
        public TSTATUS_Codes StatusCode { get { return ThesyconSDKWrapper.GetStatusCode(Status); } }

        // Methods.
        public static String GetCodeMessage(TSTATUS_Codes code)
        {
            // Each named SDK code maps to one fixed English sentence. Unknown and any unnamed
            // value fall through to the default.
            switch (code)
            {
                // Success has its own sentence, so an exception built from code 0 carries a
                // success message.
                case (TSTATUS_Codes.TSTATUS_SUCCESS): return "The operation completed successfully.";
                case (TSTATUS_Codes.TSTATUS_FAILED): return "The operation failed.";
                case (TSTATUS_Codes.TSTATUS_INTERNAL_ERROR): return "An internal error occurred.";
                case (TSTATUS_Codes.TSTATUS_TIMEOUT): return "The operation timed out.";
                // This shares its text with NOT_POSSIBLE, so the message alone cannot tell the two
                // codes apart. Status or StatusCode must be used for that.
                case (TSTATUS_Codes.TSTATUS_REJECTED): return "The operation cannot be executed.";
                case (TSTATUS_Codes.TSTATUS_ABORTED): return "The operation was aborted.";
                case (TSTATUS_Codes.TSTATUS_IN_USE): return "The requested resource is currently in use.";
                case (TSTATUS_Codes.TSTATUS_BUSY): return "The device is currently busy.";
                case (TSTATUS_Codes.TSTATUS_ALREADY_DONE): return "The operation was already executed and cannot be executed again.";
                case (TSTATUS_Codes.TSTATUS_PENDING): return "The operation is pending and will be completed at a later time.";

                case (TSTATUS_Codes.TSTATUS_NO_MEMORY): return "Not enough memory available to complete the operation.";
                case (TSTATUS_Codes.TSTATUS_NO_RESOURCES): return "Not enough resources available to complete the operation.";
                case (TSTATUS_Codes.TSTATUS_NO_MORE_ITEMS): return "There is no more data available.";
                case (TSTATUS_Codes.TSTATUS_NO_DEVICES): return "There are no devices available in the system.";

                case (TSTATUS_Codes.TSTATUS_NOT_SUPPORTED): return "The operation is not supported.";
                // The text is identical to REJECTED.
                case (TSTATUS_Codes.TSTATUS_NOT_POSSIBLE): return "The operation cannot be executed.";
                case (TSTATUS_Codes.TSTATUS_NOT_ALLOWED): return "There is no permission to execute the operation.";
                case (TSTATUS_Codes.TSTATUS_NOT_OPENED): return "The device or object was not opened.";
                case (TSTATUS_Codes.TSTATUS_NOT_AVAILABLE): return "The specified resource or object is not available.";
                case (TSTATUS_Codes.TSTATUS_INSTANCE_NOT_AVAILABLE): return "The specified instance is not available.";
                case (TSTATUS_Codes.TSTATUS_NOT_INITIALIZED): return "The module or object was not initialized.";

                case (TSTATUS_Codes.TSTATUS_INVALID_IOCTL): return "The specified IOCTL code is invalid.";
                case (TSTATUS_Codes.TSTATUS_INVALID_PARAMETER): return "An invalid parameter was passed to the function.";
                case (TSTATUS_Codes.TSTATUS_INVALID_LENGTH): return "An invalid length was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_BUFFER_SIZE): return "An invalid buffer size was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_INBUF_SIZE): return "An invalid input buffer size was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_OUTBUF_SIZE): return "An invalid output buffer size was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_TYPE): return "An invalid type was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_INDEX): return "An invalid index was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_HANDLE): return "An invalid handle was specified.";
                // This is worded differently from WRONG_DEVICE_STATE below, although both concern
                // device state.
                case (TSTATUS_Codes.TSTATUS_INVALID_DEVICE_STATE): return "The operation cannot be performed in the current state of the device.";
                case (TSTATUS_Codes.TSTATUS_INVALID_DEVICE_CONFIG): return "An invalid device configuration was detected.";

                case (TSTATUS_Codes.TSTATUS_INVALID_DESCRIPTOR): return "An invalid descriptor was found.";
                case (TSTATUS_Codes.TSTATUS_INVALID_FORMAT): return "An invalid format was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_CONFIGURATION): return "An invalid configuration was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_MODE): return "An invalid mode was specified.";
                case (TSTATUS_Codes.TSTATUS_INVALID_FILE): return "An invalid file was specified.";

                case (TSTATUS_Codes.TSTATUS_VERSION_MISMATCH): return "The version numbers of software modules do not match.";
                case (TSTATUS_Codes.TSTATUS_LENGTH_MISMATCH): return "An unexpected length was detected.";
                case (TSTATUS_Codes.TSTATUS_MAGIC_MISMATCH): return "An unexpected marker was detected.";
                case (TSTATUS_Codes.TSTATUS_VALUE_UNKNOWN): return "The specified value is unknown.";
                case (TSTATUS_Codes.TSTATUS_UNEXPECTED_DEVICE_RESPONSE): return "An unexpected response was received from the device.";

                // The device list must be enumerated again before the call can succeed.
                case (TSTATUS_Codes.TSTATUS_ENUM_REQUIRED): return "Device enumeration must be performed again.";
                case (TSTATUS_Codes.TSTATUS_DEVICE_REMOVED): return "The device has been removed from the system.";
                case (TSTATUS_Codes.TSTATUS_DEVICES_EXIST): return "One or more device instances exist in the system.";
                case (TSTATUS_Codes.TSTATUS_WRONG_DEVICE_STATE): return "The device is not in the expected state.";
                case (TSTATUS_Codes.TSTATUS_BUFFER_TOO_SMALL): return "The specified buffer is too small.";

                case (TSTATUS_Codes.TSTATUS_REGISTRY_ACCESS_FAILED): return "Unable to access the system registry.";
                case (TSTATUS_Codes.TSTATUS_OBJECT_NOT_FOUND): return "The specified object was not found.";
                case (TSTATUS_Codes.TSTATUS_NOT_IN_HIGH_SPEED_MODE): return "The device is not operating in USB high-speed mode.";
                case (TSTATUS_Codes.TSTATUS_WRONG_DIRECTION): return "An unexpected direction argument was specified.";
                case (TSTATUS_Codes.TSTATUS_PARAMETER_REJECTED): return "A parameter cannot be accepted.";
                case (TSTATUS_Codes.TSTATUS_ALREADY_OPEN): return "The device or object is already opened.";

                case (TSTATUS_Codes.TSTATUS_OPEN_FILE_FAILED): return "Unable to open the specified file.";
                case (TSTATUS_Codes.TSTATUS_READ_FILE_FAILED): return "A file read operation failed.";
                case (TSTATUS_Codes.TSTATUS_WRITE_FILE_FAILED): return "A file write operation failed.";

                // This covers Unknown (0xFFF) and any int cast to the enum that has no named
                // member, such as 0x25.
                default: return "An Unknown Status Code Was Returned.";
            }
        }
    }
}
