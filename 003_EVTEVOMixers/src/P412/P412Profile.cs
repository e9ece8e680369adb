using System.Runtime.InteropServices;
using System.Linq;


namespace EVTEVO.Mixers.P412
{
    #region Microphone speaker audio structures
    /// <summary>
    /// Pack = 1 with Sequential layout makes the marshalled size the plain sum of the fields, 52 +
    /// 13 + 13 + 1 + 8 flags + 1 + 5 reserved = 93 bytes. Adding, removing or reordering a field
    /// shifts every later byte the device reads.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412AudioOutputsStruct
    {
        // Most significant bit is a marker if this is the custom or default name.
        // The other bytes contain ASCII text.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] Name;

        // Attenuation settings applied to each web conference microphone input.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] AudioInputAttenuations;

        // Enable settings applied to each web conference microphone input.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] AudioInputEnables;

        // Overall volume control of the audio stream, after audio inputs have been mixed together.
        public byte OutputAttenuation;

        // Microphone Speaker Mode.
        // Enable last microphone on mode.
        public byte LastMicrophoneOn;
        public byte SkypeInputForced;
        public byte GlobalMuteEnable;
        public byte USBChannelLMixEnable;
        public byte USBChannelRMixEnable;
        public byte EnableAudioDevelopment;
        public byte NoiseOnMuteEnable;

        // Noise On Mute Attenuation. 10-60 dB. 10 dB steps.
        public byte NoiseAttenuation;

        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        // Returns the default settings for the microphone speaker.
        public static P412AudioOutputsStruct GetDefault(int iIndex)
        {
            // Every ByValArray field must hold exactly SizeConst elements before marshalling; a
            // null array or one of the wrong length fails or misplaces bytes, so each array here
            // is sized to its SizeConst.
            return new P412AudioOutputsStruct
            {
                Name = P412Profile.GetNameBytes("Audio Output " + (iIndex + 1)),
                AudioInputAttenuations = new byte[13],
                AudioInputEnables = new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0 },
                OutputAttenuation = 3,
                LastMicrophoneOn = 0,
                SkypeInputForced = 0,
                GlobalMuteEnable = 1,
                USBChannelLMixEnable = 1,
                USBChannelRMixEnable = 1,
                EnableAudioDevelopment = 0,
                NoiseOnMuteEnable = 1,
                NoiseAttenuation = 20,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0,
                Reserved5 = 0
            };
        }
    }
    #endregion

    #region Web Conference audio structures

    /// <summary>
    /// Packed byte layout: 1 + 52 + 12 + 12 + 1 + 1 + 4 + 1 + 1 + 1 + 5 = 91 bytes. SkypeEnable
    /// comes before Name here, unlike the audio output block, so field order must match this struct
    /// and not that one.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ConferenceConfigurationStruct
    {
        // Enable input when used as Skype input to the Microphone Speaker POD.
        public byte SkypeEnable;  
        
        // Most significant bit is a marker if this is the custom or default name.
        // The other bytes contain ASCII text.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] Name;
       
        // Attenuation settings applied to each web conference microphone input.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] InputAttenuations;

        // Enable settings applied to each web conference microphone input.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] InputEnables;
        public byte InputGain;
        
        // Overall volume control of the audio stream, after audio inputs have been mixed together.
        public byte OutAttenuation;

        // Web conference mic configuration flags.
        public byte LastMicrophoneOn;
        public byte EnableAudioDevelopment;
        public byte USBChannelLMixEnable;
        public byte USBChannelRMixEnable;

        // Used for Microsoft Lync Conferencing System OR Asterx XCHO Conferencing System.
        public byte EchoCancellationEnable;
        public byte GlobalMuteEnable;
        public byte VideoInputAssignment;

        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        // Returns the default settings for the conference inputs.
        public static P412ConferenceConfigurationStruct GetDefault()
        {
            return new P412ConferenceConfigurationStruct
            {
                SkypeEnable = 0,
                Name = P412Profile.GetNameBytes("Web Conference"),
                InputAttenuations = new byte[12],
                InputEnables = new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 },
                InputGain = 40,
                OutAttenuation = 40,
                LastMicrophoneOn = 1,
                EnableAudioDevelopment = 0,
                USBChannelLMixEnable = 0,
                USBChannelRMixEnable = 0,
                EchoCancellationEnable = 1,
                GlobalMuteEnable = 0,
                VideoInputAssignment = 0,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0,
                Reserved5 = 0
            };
        }
    }

    #endregion

    #region Video output structures
    /// <summary>
    /// Packed to 1 + 1 + 13 + 3 = 18 bytes; the record and backup blocks embed twelve of these back
    /// to back, so a size change here moves everything after them.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412StreamOutputsStruct
    {
        public byte Enable;
        public byte Gain;

        // All zeros disables all inputs.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] InEnable;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        public static P412StreamOutputsStruct GetDefault(int input)
        {
            // Returns the default settings for the stream outputs by enabling the given input.
            P412StreamOutputsStruct output = new P412StreamOutputsStruct
            {
                Enable = 1,
                Gain = 40,
                InEnable = new byte[13],
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };

            // Sets the one input this output carries; input must be 0..12, anything outside throws
            // IndexOutOfRangeException. Defaults built by the record and backup blocks use 0..11,
            // so output N carries input N.
            output.InEnable[input] = 1;
            // Output 11 also enables slot 12, the thirteenth InEnable entry, so the last default
            // output carries two inputs. Removing this changes the default bytes sent to the
            // device.
            if (input == 11)
            {
                // For some reason, the USB input is enabled on two inputs in the XML.
                output.InEnable[input + 1] = 1;
            }

            return output;
        }
    }
    #endregion

    #region Record configuration
    /// <summary>
    /// Twelve embedded 18-byte stream outputs plus three reserved bytes, 12 × 18 + 3 = 219 bytes.
    /// The array must hold exactly twelve elements for marshalling.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412RecordConfigurationStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public P412StreamOutputsStruct[] RecordOut;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        public static P412RecordConfigurationStruct GetDefault()
        {
            // Element i is built with input i, giving a one-to-one default mapping from inputs to
            // record outputs.
            return new P412RecordConfigurationStruct
            {
                RecordOut = new P412StreamOutputsStruct[] {
                    P412StreamOutputsStruct.GetDefault(0),
                    P412StreamOutputsStruct.GetDefault(1),
                    P412StreamOutputsStruct.GetDefault(2),
                    P412StreamOutputsStruct.GetDefault(3),
                    P412StreamOutputsStruct.GetDefault(4),
                    P412StreamOutputsStruct.GetDefault(5),
                    P412StreamOutputsStruct.GetDefault(6),
                    P412StreamOutputsStruct.GetDefault(7),
                    P412StreamOutputsStruct.GetDefault(8),
                    P412StreamOutputsStruct.GetDefault(9),
                    P412StreamOutputsStruct.GetDefault(10),
                    P412StreamOutputsStruct.GetDefault(11)
                },
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };
        }
    }
    #endregion

    #region Backup configuration
    /// <summary>
    /// BackupEnable comes before the twelve outputs, so this block is one byte longer than the
    /// record block, 1 + 216 + 3 = 220 bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412BackupConfigurationStruct
    {
        public byte  BackupEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public P412StreamOutputsStruct[] BackupOut;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        public static P412BackupConfigurationStruct GetDefault()
        {
            return new P412BackupConfigurationStruct
            {
                BackupEnable = 1,
                BackupOut = P412BackupConfigurationStruct.GetOutputsDefaultStructs(),
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };
        }

        /// <summary>
        /// Builds the same twelve defaults as the record block; each call returns new arrays, so
        /// the two blocks never share InEnable buffers.
        /// </summary>
        public static P412StreamOutputsStruct[] GetOutputsDefaultStructs()
        {
            // Exactly same as the record configuration default right now
            return new P412StreamOutputsStruct[] {
                P412StreamOutputsStruct.GetDefault(0),
                P412StreamOutputsStruct.GetDefault(1),
                P412StreamOutputsStruct.GetDefault(2),
                P412StreamOutputsStruct.GetDefault(3),
                P412StreamOutputsStruct.GetDefault(4),
                P412StreamOutputsStruct.GetDefault(5),
                P412StreamOutputsStruct.GetDefault(6),
                P412StreamOutputsStruct.GetDefault(7),
                P412StreamOutputsStruct.GetDefault(8),
                P412StreamOutputsStruct.GetDefault(9),
                P412StreamOutputsStruct.GetDefault(10),
                P412StreamOutputsStruct.GetDefault(11)
                };
        }
    }
    #endregion

    #region External control
    // Defines the way the external control connection should behave.
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ExternalControlStruct
    {
        // Enable usage of RS232 commands for external control.
        public byte ExternalControlEnable;
        // IO 5VDC Connector Baud Rate index of valid baud rates.
        public byte BaudRate;
        /// <summary>
        /// Two-byte array that must keep exactly two entries to match the packed layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ExternalRS232Protocol;
        // Enables checksum calculation for serial commands.
        public byte ChecksumEnable;
        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;

        // Returns the default settings for the external control interface.
        public static P412ExternalControlStruct GetDefault()
        {
            return new P412ExternalControlStruct
            {
                ExternalControlEnable = 1,
                BaudRate = 0,
                ExternalRS232Protocol = new byte[] { 1, 0 },
                ChecksumEnable = 0,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0
            };
        }
    }
    #endregion

    #region External video
    /// <summary>
    /// Packed size 1 + 52 + 6 + 12 + 2 + 2 + 4 = 79 bytes; ten of these sit inside the external
    /// video block, so any change here is multiplied by ten in that block.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412VideoSwitcherStruct
    {
        /// <summary>
        /// Value 0 selects the first entry of the enumeration listed in this comment.
        /// </summary>
        public byte  ExternalSwitcherEnumeration; // [Enumerated]  0 = EMRISE? IP4445, 1 = EMRISE TCP, 2 = EMRISE UDP, 3 = EMRISE SERIAL
                                           // 4 = CROSSPOINT FR2, 5 = CROSSPOINT TCP, 6 = LECTARE HDSWITCH TCP

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] SwitcherName; 
        public byte  InputsAmount;
        public byte  OutputsAmount; // Outputs from 1 to 10. Inputs from 0 to 10.
        public byte SwitcherControl;// [Enumerated] 0=off, 1=request active (handshake). 2=link active.
        public byte RS232BaudRate;  // Unused and Ignored. Serial baud rate: 0=1200, 1=2400, 2=4800, 3=9600, 4=19200, 5=38400, 6=57600, 7=115200
        public byte RS232Parity;    // Unused and Ignored. 
        public byte StopBits;       // Unused and Ignored.  0=5, 8=6, 9=7, 10=8
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] IP;            // IP address of the switcher, if needed.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SubnetMask; 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] DefaultGateway;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AccessPort;     // Ssee manual - TCP access port of the switcher, if needed.
        public byte  MultiviewSwitchingCapable;
        public byte  MultiviewOutput;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;

        // Returns the default settings for the external switcher.
        public static P412VideoSwitcherStruct GetDefault()
        {
            // GetNameBytes is given an empty string, so the switcher name is whatever that helper
            // produces for no text; the array must still come out at 52 bytes.
            return new P412VideoSwitcherStruct
            {
                ExternalSwitcherEnumeration = 0,
                SwitcherName = P412Profile.GetNameBytes(""),
                InputsAmount = 8,
                OutputsAmount = 8,
                SwitcherControl = 0,
                RS232BaudRate = 5,
                RS232Parity = 0,
                StopBits = 10,
                IP = new byte[4],
                SubnetMask = new byte[4],
                DefaultGateway = new byte[4],
                AccessPort = new byte[2],
                MultiviewSwitchingCapable = 0,
                MultiviewOutput = 1,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0
            };
        }
    }

    /// <summary>
    /// Holds ten switcher blocks inline, so the packed size is 5 + 12 + 10 × 79 + 3 = 810 bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ExternalVideoStruct
    {
        /// <summary>
        /// Counts configured switchers; the array below always has ten slots whatever this value
        /// is.
        /// </summary>
        public byte ConfiguredVideoSwitchersAmount;
        public byte SwitcherID;
        public byte  MultiviewOutputMode; // [Enumerated] 0=ACTIVE_AUDIO, 1=FIXED_LAYOUT, 2=SWITCH_LAYOUT, 3=ROTATE_ACTIVE_AUDIO, 4=FLAG_ACTIVE_SPEAKER, 5=ACTIVE_AUDIO_EXT_PIP
        public byte  ExtControlDirectSwitchingEnable;
        public byte PCDirectSwitchingEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VideoOutputControl;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public P412VideoSwitcherStruct[] Switcher;
        public byte  P412VideoSwitchingEnable;
        public byte  Reserved1;
        public byte Reserved2;        

        // Returns the default settings for the external video switching.
        public static P412ExternalVideoStruct GetDefault()
        {
            // The object initializer fills only fixed values; the loops below fill the arrays it
            // creates.
            P412ExternalVideoStruct zeroExtVideoStruct = new P412ExternalVideoStruct
            {
                ConfiguredVideoSwitchersAmount = 2,
                SwitcherID = 0,
                MultiviewOutputMode = 0,
                ExtControlDirectSwitchingEnable = 0,
                PCDirectSwitchingEnable = 0,
                VideoOutputControl = new byte[12],
                Switcher = new P412VideoSwitcherStruct[10],
                P412VideoSwitchingEnable = 0,
                Reserved1 = 0,
                Reserved2 = 0
            };

            // new byte[12] is already zero, so this loop leaves VideoOutputControl unchanged; it
            // only repeats that the twelve outputs start at 0.
            for( int vOut=0; vOut<12; vOut++ )
            {
                zeroExtVideoStruct.VideoOutputControl[vOut] = 0;
            }

            // Every one of the ten slots needs a populated struct because a default struct has
            // null arrays that cannot be marshalled. Each call builds fresh arrays for its slot.
            for( int vSwitch=0; vSwitch<10; vSwitch++ )
            {
                zeroExtVideoStruct.Switcher[vSwitch] = P412VideoSwitcherStruct.GetDefault();
            }
            
            return zeroExtVideoStruct;
        }
    }
    #endregion

    #region Video input/output configuration structures
    /// <summary>
    /// Packed to 52 + 1 + 3 = 56 bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412VideoInputsStruct
    {
        // Most significant bit is a marker if this is the custom or default name.
        // The other bytes contain ASCII text.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] Name;
        public byte VideoInLockEnable;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        // Returns the default settings for the external video input channels.
        public static P412VideoInputsStruct GetDefault(int iIndex)
        {
            return new P412VideoInputsStruct
            {
                Name = P412Profile.GetNameBytes("Video Input " + (iIndex+1)),
                VideoInLockEnable = 1,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };
        }

    }


    /// <summary>
    /// Packed to 52 + 1 + 12 + 1 + 1 + 1 + 3 = 71 bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412VideoOutputsStruct
    {
        // Most significant bit is a marker if this is the custom or default name.
        // The other bytes contain ASCII text.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] Name;
        public byte VideoOutLockEnable;
        // internal Max Video Input 12
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] SwitcherVInputsEnable;
        public byte DefaultVideoInput;
        public byte FallbackEnable;
        public byte VideoOutputControl;//0-8 – FIXED LAYOUT, 9-11 – SWITCHER INPUT
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        // Returns the default settings for the video output channels.
        public static P412VideoOutputsStruct GetDefault(int iIndex)
        {
            return new P412VideoOutputsStruct
            {
                Name = P412Profile.GetNameBytes("Video Output " + (iIndex+1)),
                VideoOutLockEnable = 1,
                SwitcherVInputsEnable = new byte[12],
                DefaultVideoInput = 0,
                FallbackEnable = 1,
                VideoOutputControl = 0,//0-8 – FIXED LAYOUT, 9-11 – SWITCHER INPUT
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };
        }
    }
    #endregion

    #region Advanced audio configuration
    /// <summary>
    /// Packed to 5 + 4 + 5 = 14 bytes; CommonModeRejection must keep four entries.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412AdvancedAudioConfigurationStruct
    {
        public byte AudioTalliesAbsoluteActivation;
        public byte AudioTalliesRelativeActivation;
        public byte TallyReleaseTime;
        public byte PAInactiveAttenuation;
        public byte NoiseFloor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] CommonModeRejection;
        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        // Returns the default settings for the "advanced configuration number" structure.
        public static P412AdvancedAudioConfigurationStruct GetDefault()
        {
            return new P412AdvancedAudioConfigurationStruct
            {
                AudioTalliesAbsoluteActivation = 25,
                AudioTalliesRelativeActivation = 5,
                TallyReleaseTime = 20,
                PAInactiveAttenuation = 0,
                NoiseFloor = 15,
                CommonModeRejection = new byte[] { 3, 3, 3, 3 },
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0,
                Reserved5 = 0
            };
        }
    }
    #endregion

    #region Advanced video configuration
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412AdvancedVideoConfigurationStruct
    {
        public byte VideoReleaseTime;
        public byte VideoDelay;
        public byte DefaultVideoFallbackTime;
        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        // Returns the default settings for the "advanced configuration number" structure.
        public static P412AdvancedVideoConfigurationStruct GetDefault()
        {
            // All values must fit in a byte; 200 is near the 255 limit for
            // DefaultVideoFallbackTime.
            return new P412AdvancedVideoConfigurationStruct
            {
                VideoReleaseTime = 20,
                VideoDelay = 4,
                DefaultVideoFallbackTime = 200,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0,
                Reserved4 = 0,
                Reserved5 = 0
            };
        }
    }
    #endregion

    #region Front panel LEDs
    /// <summary>
    /// Packed to 1 + 1 + 3 + 3 + 9 + 3 + 3 = 23 bytes. Each colour array is red, green, blue in
    /// that order and must hold three bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct P412FrontPanelLEDStruct
    {
        // Controls the array intensity
        public byte Brightness;
        // Instructs the device to use a common array color for various alert status. When this value is
        // set to “1”, then RGB values in this block would be applicable to array as a whole, while
        // alert color blocks would be overridden. If set to “0”, the array is expected to use RGB
        // codes assigned to specific alert statuses in this setup structure.
        public byte CommonLEDColorEnable;
        // LED system color RGB codes
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] CommonRGB;
        // Enables the device to respond to all inputs being in-mute and show array
        // only with the array using “InMuteDisplayColor”
        public byte InMuteDisplayEnable;
        // Enables the device to respond to all inputs being disabled and show array
        // only with the array using “InDisabledDisplayColor”
        public byte InDisabledDisplayEnable;
        //Enables the device to indicate that there is a failure while configuring or
        //maintaining the audio graph.
        public byte InFailedDisplayEnable;
        // LED array color that would indicate all-mute scenario
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] InMuteDisplayColor;
        // LED array color that would indicate all-disabled scenario
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] InDisabledDisplayColor;
        // LED array color that would indicate an audio path failure
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] InFailedDisplayColor;

        // LED segment upper limit 0-20; upper limit equals 20,
        // LED device provides a visual cue on waveform channels that are above the “Absolute-Activation” and
        // “Relative-Activation” levels
        public byte AbsoluteActivationLevel;
        // 0-20; a given channel would be considered to be “active” when it runs 5 dB above the all-mics-mix
        public byte RelativeActivationLevel;
        // LED redraw timing time 60-350 ms
        public byte IndicatorReleaseTime;
        // Reserved for future use. Set to zero.
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        // Returns the default settings for the front panel LED structure.
        public static P412FrontPanelLEDStruct GetDefault()
        {
            // The initializer lists fields out of declaration order, but marshalling follows
            // declaration order, not this list.
            return new P412FrontPanelLEDStruct
            {
                Brightness = 30,
                CommonLEDColorEnable = 1,
                CommonRGB = new byte[] { 0, 0, 255 }, 
                InMuteDisplayColor = new byte[] { 255, 255, 0 }, 
                InDisabledDisplayColor = new byte[] { 255, 255, 255 }, 
                InFailedDisplayColor = new byte[] { 255, 0, 0 },
                AbsoluteActivationLevel = 25, 
                RelativeActivationLevel = 5, 
                IndicatorReleaseTime = 80,
                InMuteDisplayEnable = 1,
                InDisabledDisplayEnable = 1,
                InFailedDisplayEnable = 1,
                Reserved1 = 0,
                Reserved2 = 0,
                Reserved3 = 0
            };
        }
    }
    #endregion
}
