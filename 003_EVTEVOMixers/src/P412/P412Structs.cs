/*
 * Value types that the response args fill from message data, one struct for each decoded record.
 * Most pair a byte number with one setting, and only InStatusChange derives further values from
 * its raw byte.
 */
namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// One firmware version record; FirmwareVersionRequestArgs fills it from four consecutive data
    /// bytes.
    /// </summary>
    public struct ComponentVersion
    {
        public ComponentType Component { get; set; }

        public byte VersionMajor { get; set; }

        public byte VersionMinor { get; set; }

        public byte VersionRevision { get; set; }
    }

    /// <summary>
    /// One audio level; Number is the byte's position in the message, not a value read from the
    /// data.
    /// </summary>
    public struct AudioLevels_Struct
    {
        public byte Number { get; set; }

        public byte Level { get; set; }
    }

    public struct AudioTallies
    {
        public byte Number { get; set; }

        public bool Active { get; set; }
    }

    /// <summary>
    /// Links an input number to an output number, read from one pair of data bytes.
    /// </summary>
    public struct VideoTallies
    {
        public byte InputNumber { get; set; }

        public byte OutputNumber { get; set; }
    }

    public struct MicFailure
    {
        public byte Number { get; set; }

        public bool Failed { get; set; }
    }

    public struct InStatusChange
    {
        public byte Number { get; set; }

        public byte Raw { get; set; }

        /// <summary>
        /// Clears bit 7 so only the low seven bits remain; for example, Raw 0x83 gives Status 3.
        /// </summary>
        public byte Status => (byte) (this.Raw & (~128));

        /// <summary>
        /// Bit 7 of Raw is the mute flag; Raw 0x83 gives true and 0x03 gives false.
        /// </summary>
        public bool Mute => (Raw & 128) != 0;
    }

    public struct ButtonAction
    {
        public byte Number { get; set; }

        public bool Pressed { get; set; }
    }

    public struct AudioMute
    {
        public byte Number { get; set; }

        public bool Muted { get; set; }
    }

    public struct AudioTalk
    {
        public byte Number { get; set; }

        public bool Talk { get; set; }
    }

    public struct InputGain
    {
        public byte Number { get; set; }

        public byte Gain { get; set; }
    }

    /// <summary>
    /// Input and noise attenuation reports also use this struct, so Number is not always an output.
    /// </summary>
    public struct OutputAttenuation
    {
        public byte Number { get; set; }

        public byte Attenuation { get; set; }
    }

    public struct InputType
    {
        public byte Number { get; set; }

        public AudioInputType Type { get; set; }
    }

    public struct VideoAssignment
    {
        public byte AudioInput { get; set; }

        public byte VideoInput { get; set; }
    }

    public struct LowPassFilter
    {
        public byte Number { get; set; }

        public LPF Lpf { get; set; }
    }

    public struct HighPassFilter
    {
        public byte Number { get; set; }

        public HPF Hpf { get; set; }
    }

    public struct InputCommonModeGroup
    {
        public byte Number { get; set; }

        public CommonModeGroup CommonModeGroup { get; set; }
    }

    public struct OutputInputEnable
    {
        public byte Output { get; set; }

        public byte Input { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Attenuation for one output and input pair, filled from a three-byte record.
    /// </summary>
    public struct OutputInputAttenuation
    {
        public byte Output { get; set; }

        public byte Input { get; set; }

        public byte Attenuation { get; set; }
    }

    public struct NumberEnable
    {
        public byte Number { get; set; }

        public bool Enabled { get; set; }
    }

    public struct AdaptiveNoiseInterval
    {
        public byte Number { get; set; }

        public byte Interval { get; set; }
    }

    /// <summary>
    /// Indicator is a PUV.Indicators value that the args cast from a data byte with no range check.
    /// </summary>
    public struct IndicatorEnable
    {
        public PUV.Indicators Indicator { get; set; }

        public bool Enabled { get; set; }
    }
}
