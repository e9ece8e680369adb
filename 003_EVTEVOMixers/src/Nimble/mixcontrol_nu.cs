/*
 * Defines the binary layout of a Nimble mixer profile as nested structs and moves it between three
 * forms. Raw bytes go through the BitMangling ObjectMangle helpers, the NimbleProfile object model
 * is reached through each struct's ConvertToClass, and a file holds a three-byte header followed
 * by those bytes. GetDefaultProfile assembles a complete profile from each sub-struct's default
 * factory. GetBytes stamps a rotated checksum over the mangled bytes before returning them, and
 * IsCecksumValid recomputes it for comparison, while LoadBytes and LoadBytesFromFile never call
 * it. Mangling and file errors are traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using EVTEVO.BitMangling;

using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.Nimble
{
    /// <summary>
    /// Fields are declared in profile order: three version bytes, six input blocks, six microphone
    /// blocks, the LED and buzzer indicator blocks, two reserved bytes, the 0x55 marker and finally
    /// the checksum.
    /// </summary>
    [Serializable]
    public struct NimbleDataStructure
    {
        public byte ProfileFormatVersionMajor; // 2
        public byte ProfileFormatVersionMinor;
        public byte ProfileFormatVersionRevision; // 0
        /// <summary>
        /// For interop marshaling this attribute lays the array out as six inline structs, so a
        /// profile carries six input blocks and likewise six microphone blocks.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.Struct)]
        public NimbleAudioInputSettings[] AudioInputs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.Struct)]
        public NimbleMicrophoneSettings[] MicSettings;
        public NimbleMicrophoneIndicators MicrophoneLEDs;
        public NimbleBuzzerIndicators Buzzer;
        public byte Reserved1;
        public byte Reserved2;
        public byte validation55;
        public byte Checksum;

        /// <summary>
        /// Builds the factory profile: version 2.2.0, six default inputs all typed EVTEVOMic, six
        /// default microphone blocks, default LED and buzzer patterns, zero reserved bytes and the
        /// 0x55 marker. Checksum is left at zero; GetBytes fills it in when the profile is
        /// serialised.
        /// </summary>
        public static NimbleDataStructure GetDefaultProfile()
        {
            NimbleDataStructure output = new NimbleDataStructure();
            output.ProfileFormatVersionMajor = 2;
            output.ProfileFormatVersionMinor = 2;
            output.ProfileFormatVersionRevision = 0;
            
            // Six elements are created to match the SizeConst of the marshaled array fields.
            NimbleAudioInputSettings[] inputs = new NimbleAudioInputSettings[6];
            for (int index = 0; index < 6; index++)
            {
                NimbleAudioInputSettings setting = NimbleAudioInputSettings.GetDefaultObject();
                inputs[index] = setting;
            }
            output.AudioInputs = inputs;
            output.AudioInputs[0].AudioInputType = AudioInputTypes.EVTEVOMic;
            output.AudioInputs[1].AudioInputType = AudioInputTypes.EVTEVOMic;
            output.AudioInputs[2].AudioInputType = AudioInputTypes.EVTEVOMic;
            output.AudioInputs[3].AudioInputType = AudioInputTypes.EVTEVOMic;
            output.AudioInputs[4].AudioInputType = AudioInputTypes.EVTEVOMic;
            output.AudioInputs[5].AudioInputType = AudioInputTypes.EVTEVOMic;

            NimbleMicrophoneSettings[] micSettings = new NimbleMicrophoneSettings[6];
            for (int index = 0; index < 6; index++)
            {
                micSettings[index] = NimbleMicrophoneSettings.GetDefaultObject();
            }
            output.MicSettings = micSettings;

            output.MicrophoneLEDs = NimbleMicrophoneIndicators.GetDefaultObject();
            output.Buzzer = NimbleBuzzerIndicators.GetDefaultObject();

            output.Reserved1 = 0;
            output.Reserved2 = 0;
            output.validation55 = 0x55;

            return output;
        }

        public static NimbleDataStructure LoadBytes(byte[] configData)
        {
            return DeMangleObject(configData);
        }

        public static NimbleDataStructure DeMangleObject(byte[] configData)
        {
            try
            {
                object structure = EVTEVO.BitMangling.ObjectMangle.RawDataToObject(ref configData, typeof(NimbleDataStructure));

                NimbleDataStructure output = (NimbleDataStructure)structure;

                return output;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// configData is a struct passed by value, so setting Checksum here changes only the local
        /// copy; the caller's struct keeps its old Checksum and only the returned bytes carry the
        /// new one.
        /// </summary>
        public static byte[] GetBytes(NimbleDataStructure configData)
        {
            configData.Checksum = CalculateChecksum(configData);

            return MangleObject(configData);
        }

        /// <summary>
        /// Recomputes the checksum over the struct's mangled bytes and compares it with the stored
        /// field; a profile fresh from GetDefaultProfile (Checksum 0) passes only if the computed
        /// value is also 0.
        /// </summary>
        public static bool IsCecksumValid(NimbleDataStructure configData)
        {
            if (CalculateChecksum(configData) != configData.Checksum)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Feeds every byte of the mangled struct except the last into a RotatedChecksum and
        /// returns its result. Checksum is the last declared field, so when the bytes follow
        /// declaration order the excluded byte is the checksum itself, and the stored value does
        /// not feed into its own computation.
        /// </summary>
        public static byte CalculateChecksum(NimbleDataStructure configData)
        {
            byte[] data = MangleObject(configData);

            RotatedChecksum calc = new RotatedChecksum();

            for (int index = 0; index < data.Length - 1; index++)
            {
                calc.AddAndRotate(data[index]);
            }

            return calc.Checksum;
        }

        public static byte[] MangleObject(NimbleDataStructure configData)
        {
            try
            {
                return EVTEVO.BitMangling.ObjectMangle.ObjectToRawData(configData, typeof(NimbleDataStructure));
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Delegates entirely to NimbleProfile.ConvertToDataStructure, the opposite direction of
        /// TranslateToProfile.
        /// </summary>
        public static NimbleDataStructure TranslateFromProfile(NimbleProfile profile)
        {
            return profile.ConvertToDataStructure();
        }

        /// <summary>
        /// Copies the version bytes and checksum, and for each input index pairs the input block
        /// with the microphone block at the same index, so MicSettings must be at least as long as
        /// AudioInputs. The reserved bytes and the 0x55 marker are not carried over.
        /// </summary>
        public static NimbleProfile TranslateToProfile(NimbleDataStructure configData)
        {
            NimbleProfile output = new NimbleProfile();
            output.ProfileFormatVersionMajor = configData.ProfileFormatVersionMajor;
            output.ProfileFormatVersionMinor = configData.ProfileFormatVersionMinor;
            output.ProfileFormatVersionRevision = configData.ProfileFormatVersionRevision;
            for (int index = 0; index < configData.AudioInputs.Length; index++)
            {
                AudioInput input = configData.AudioInputs[index].ConvertToClass();
                input.MicrophoneInfo = configData.MicSettings[index].ConvertToClass();
                output.AudioInputs.Add(input);
            }
            output.MicrophoneLEDs = configData.MicrophoneLEDs.ConvertToClass();
            output.Buzzer = configData.Buzzer.ConvertToClass();
            output.Checksum = configData.Checksum;

            return output;
        }

        /// <summary>
        /// Writes a three-byte header and then the checksummed bytes from GetBytes: byte 0 is 0x04
        /// and bytes 1–2 hold the payload length as a big-endian 16-bit value. Returns true on
        /// success; any failure is traced and rethrown rather than reported as false.
        /// </summary>
        public bool SaveByteArrayToFile(string _FileName)
        {
            byte[] configBytes = NimbleDataStructure.GetBytes(this);

            byte[] data = new byte[configBytes.Length + 3];
            // BitConverter yields four bytes in machine order; reversing them on little-endian
            // machines makes them big-endian, so a length of 300 (0x0000012C) becomes {00, 00, 01,
            // 2C}.
            byte[] length = BitConverter.GetBytes(configBytes.Length);
            if (BitConverter.IsLittleEndian)
                System.Array.Reverse(length);

            byte[] rawLength = length;
            // The length field takes elements 2 and 3 of that big-endian array, the low 16 bits,
            // into data[1..2]; for 300 that is 01 2C, and the header can represent lengths only up
            // to 65535.
            data[0] = 0x04;
            if (rawLength.Length < 2)
            {
                data[1] = 0x00;
                data[2] = rawLength[4];
            }
            else
                System.Array.Copy(rawLength, 2, data, 1, 2);

            // The payload starts at offset 3, directly after the header, which is exactly what
            // LoadBytesFromFile strips.
            configBytes.CopyTo(data, 3);

            try
            {
                FileStream output = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                output.Write(data, 0, data.Length);
                output.Close();

                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception caught in process: {0}", ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Reads the whole file and discards the first three bytes without checking the 0x04 marker
        /// or the stored length, then unmangles the rest into configData. The checksum is not
        /// verified here. A file shorter than three bytes gives a negative array size, which throws
        /// and is traced and rethrown like any other failure.
        /// </summary>
        public static bool LoadBytesFromFile(string _FileName, out NimbleDataStructure configData)
        {
            try
            {
                FileStream input = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[input.Length];
                input.Read(buffer, 0, buffer.Length);
                input.Close();

                // The first 3 bytes of the configuration file do not represent a mix profile and must be trimmed off.
                byte[] fileData = new byte[buffer.Length - 3];
                System.Array.Copy(buffer, 3, fileData,0,fileData.Length);

                configData = NimbleDataStructure.LoadBytes(fileData);

                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception caught in process: {0}", ex.ToString());
                throw ex;
            }
        }
    }

    /// <summary>
    /// One input's block: enable flag, gain byte, input type, preamp gain and two reserved bytes,
    /// in that order.
    /// </summary>
    [Serializable]
    public struct NimbleAudioInputSettings
    {
        public byte Enable;
        public byte Gain;
        public AudioInputTypes AudioInputType;
        public NimblePreampGains MicPreampGain;
        public byte Reserved1;
        public byte Reserved2;

        /// <summary>
        /// Defaults are enabled, gain 40, EVTEVOMic type, 28 dB preamp and zero reserved bytes.
        /// </summary>
        public static NimbleAudioInputSettings GetDefaultObject()
        {
            NimbleAudioInputSettings output = new NimbleAudioInputSettings();
            output.Enable = 1;
            output.Gain = 40;
            output.AudioInputType = AudioInputTypes.EVTEVOMic;
            output.MicPreampGain = NimblePreampGains._28dB;
            output.Reserved1 = 0;
            output.Reserved2 = 0;

            return output;
        }

        /// <summary>
        /// Any nonzero Enable counts as enabled. For a Line input the stored preamp value is
        /// replaced with _0dB, so a Line block holding _28dB reads back as _0dB. The reserved bytes
        /// are dropped.
        /// </summary>
        public AudioInput ConvertToClass()
        {
            AudioInput output = new AudioInput();
            output.Gain = this.Gain;
            output.IsEnabled = this.Enable == 0 ? false : true;
            output.PreampGain = this.MicPreampGain;
            output.Type = this.AudioInputType;
            if (this.AudioInputType == AudioInputTypes.Line)
                output.PreampGain = NimblePreampGains._0dB;
            return output;
        }
    }

    /// <summary>
    /// One microphone's block: button action, six indicator enable bytes and two reserved bytes.
    /// </summary>
    [Serializable]
    public struct NimbleMicrophoneSettings
    {
        public NimbleMicActions ButtonAction;
        public byte RecordIndicatorEnable;
        public byte MuteIndicatorEnable;
        public byte TalkIndicatorEnable;
        public byte DisconnectedIndicatorEnable;
        public byte ButtonOptionIndicatorEnable;
        public byte NotifyIndicatorEnable;
        public byte Reserved1;
        public byte Reserved2;

        /// <summary>
        /// Defaults are hold-to-mute with every indicator on except talk.
        /// </summary>
        public static NimbleMicrophoneSettings GetDefaultObject()
        {
            NimbleMicrophoneSettings output = new NimbleMicrophoneSettings();
            output.ButtonAction = NimbleMicActions.HoldToMute;
            output.RecordIndicatorEnable = 1;
            output.MuteIndicatorEnable = 1;
            output.TalkIndicatorEnable = 0;
            output.DisconnectedIndicatorEnable = 1;
            output.ButtonOptionIndicatorEnable = 1;
            output.NotifyIndicatorEnable = 1;
            output.Reserved1 = 0;
            output.Reserved2 = 0;

            return output;
        }

        /// <summary>
        /// Unlike the input Enable flag, each indicator byte gives true only when it is exactly 1;
        /// a stored 2 or 0xFF reads as disabled.
        /// </summary>
        public Microphone ConvertToClass()
        {
            Microphone output = new Microphone();
            output.MicrophoneAction = this.ButtonAction;
            output.RecordIndicatorEnabled = this.RecordIndicatorEnable == 1 ? true : false;
            output.MuteIndicatorEnabled = this.MuteIndicatorEnable == 1 ? true : false;
            output.TalkIndicatorEnabled = this.TalkIndicatorEnable == 1 ? true : false;
            output.DisconnectIndicatorEnabled = this.DisconnectedIndicatorEnable == 1 ? true : false;
            output.ButtonOptionIndicatorEnabled = this.ButtonOptionIndicatorEnable == 1 ? true : false;
            output.NotifyIndicatorOption = this.NotifyIndicatorEnable == 1 ? true : false;
            return output;
        }
    }

    /// <summary>
    /// LED blink pattern: cycle count, on time, off time and two reserved bytes.
    /// </summary>
    [Serializable]
    public struct NimbleLEDPattern
    {
        public byte CyclesAmount;
        public byte OnTime;
        public byte OffTime;
        public byte Reserved1;
        public byte Reserved2;

        /// <summary>
        /// Every default LED factory leaves CyclesAmount at 0 and the reserved bytes at the
        /// struct's zero default, differing only in on/off times: record 1/0, mute 2/3, talk 3/2,
        /// disconnected 2/1, option 3/3, and both demo and notify 2/2.
        /// </summary>
        public static NimbleLEDPattern GetDefaultRecordPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 1;
            output.OffTime = 0;

            return output;
        }

        public static NimbleLEDPattern GetDefaultMutePattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 2;
            output.OffTime = 3;

            return output;
        }

        public static NimbleLEDPattern GetDefaultTalkPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 3;
            output.OffTime = 2;

            return output;
        }

        public static NimbleLEDPattern GetDefaultDisconnectedPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 2;
            output.OffTime = 1;

            return output;
        }

        public static NimbleLEDPattern GetDefaultOptionPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 3;
            output.OffTime = 3;

            return output;
        }

        public static NimbleLEDPattern GetDefaultDemoPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 2;
            output.OffTime = 2;

            return output;
        }

        public static NimbleLEDPattern GetDefaultNotifyPattern()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = 0;
            output.OnTime = 2;
            output.OffTime = 2;

            return output;
        }

        /// <summary>
        /// Copies the cycle count and times only; the reserved bytes are dropped.
        /// </summary>
        public LEDPattern ConvertToClass()
        {
            LEDPattern output = new LEDPattern();
            output.CyclesAmount = this.CyclesAmount;
            output.OffTime = this.OffTime;
            output.OnTime = this.OnTime;

            return output;
        }

        /// <summary>
        /// Serialises a single pattern through ObjectMangle, tracing and rethrowing errors;
        /// GetBytes delegates here and, unlike the profile's GetBytes, adds no checksum.
        /// </summary>
        public static byte[] MangleObject(NimbleLEDPattern pattern)
        {
            try
            {
                return EVTEVO.BitMangling.ObjectMangle.ObjectToRawData(pattern, typeof(NimbleLEDPattern));
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw ex;
            }
        }

        public static byte[] GetBytes(NimbleLEDPattern pattern)
        {
            return MangleObject(pattern);
        }
    }

    /// <summary>
    /// Seven LED patterns, one per microphone state, then two reserved bytes; ConvertToClass maps
    /// each pattern to the same-named property of MicrophoneIndicators.
    /// </summary>
    [Serializable]
    public struct NimbleMicrophoneIndicators
    {
        public NimbleLEDPattern MicorphoneRecordPattern;
        public NimbleLEDPattern MicorphoneMutePattern;
        public NimbleLEDPattern MicorphoneTalkPattern;
        public NimbleLEDPattern MicorphoneDisconnectedPattern;
        public NimbleLEDPattern MicorphoneOptionPattern;
        public NimbleLEDPattern MicorphoneDemoPattern;
        public NimbleLEDPattern MicorphoneNotifyPattern;
        public byte Reserved1;
        public byte Reserved2;

        public static NimbleMicrophoneIndicators GetDefaultObject()
        {
            NimbleMicrophoneIndicators output = new NimbleMicrophoneIndicators();
            output.MicorphoneRecordPattern = NimbleLEDPattern.GetDefaultRecordPattern();
            output.MicorphoneMutePattern = NimbleLEDPattern.GetDefaultMutePattern();
            output.MicorphoneTalkPattern = NimbleLEDPattern.GetDefaultTalkPattern();
            output.MicorphoneDisconnectedPattern = NimbleLEDPattern.GetDefaultDisconnectedPattern();
            output.MicorphoneOptionPattern = NimbleLEDPattern.GetDefaultOptionPattern();
            output.MicorphoneDemoPattern = NimbleLEDPattern.GetDefaultDemoPattern();
            output.MicorphoneNotifyPattern = NimbleLEDPattern.GetDefaultNotifyPattern();
            output.Reserved1 = 0;
            output.Reserved2 = 0;

            return output;
        }

        public MicrophoneIndicators ConvertToClass()
        {
            MicrophoneIndicators output = new MicrophoneIndicators();
            output.MicorphoneDemoPattern = this.MicorphoneDemoPattern.ConvertToClass();
            output.MicorphoneDisconnectedPattern = this.MicorphoneDisconnectedPattern.ConvertToClass();
            output.MicorphoneMutePattern = this.MicorphoneMutePattern.ConvertToClass();
            output.MicorphoneNotifyPattern = this.MicorphoneNotifyPattern.ConvertToClass();
            output.MicorphoneOptionPattern = this.MicorphoneOptionPattern.ConvertToClass();
            output.MicorphoneRecordPattern = this.MicorphoneRecordPattern.ConvertToClass();
            output.MicorphoneTalkPattern = this.MicorphoneTalkPattern.ConvertToClass();

            return output;
        }
    }

    /// <summary>
    /// Buzzer pattern: like the LED pattern but with an extra PauseTime byte before the reserved
    /// bytes.
    /// </summary>
    [Serializable]
    public struct NimbleBuzzerPattern
    {
        public byte CyclesAmount;
        public byte OnTime;
        public byte OffTime;
        public byte PauseTime;
        public byte Reserved1;
        public byte Reserved2;

        /// <summary>
        /// Defaults: record start is 1 cycle at 3/0, record stop 3 cycles at 1/1, error 5 cycles at
        /// 3/2, disconnected 10 cycles at 1/2, all with zero pause.
        /// </summary>
        public static NimbleBuzzerPattern GetDefaultRecordStartPattern()
        {
            NimbleBuzzerPattern output = new NimbleBuzzerPattern();
            output.CyclesAmount = 1;
            output.OnTime = 3;
            output.OffTime = 0;
            output.PauseTime = 0;

            return output;
        }

        public static NimbleBuzzerPattern GetDefaultRecordStopPattern()
        {
            NimbleBuzzerPattern output = new NimbleBuzzerPattern();
            output.CyclesAmount = 3;
            output.OnTime = 1;
            output.OffTime = 1;
            output.PauseTime = 0;

            return output;
        }

        public static NimbleBuzzerPattern GetDefaultErrorPattern()
        {
            NimbleBuzzerPattern output = new NimbleBuzzerPattern();
            output.CyclesAmount = 5;
            output.OnTime = 3;
            output.OffTime = 2;
            output.PauseTime = 0;

            return output;
        }

        public static NimbleBuzzerPattern GetDefaultDisconnectedPattern()
        {
            NimbleBuzzerPattern output = new NimbleBuzzerPattern();
            output.CyclesAmount = 10;
            output.OnTime = 1;
            output.OffTime = 2;
            output.PauseTime = 0;

            return output;
        }

        /// <summary>
        /// Copies all four timing fields; the reserved bytes are dropped.
        /// </summary>
        public BuzzerPattern ConvertToClass()
        {
            BuzzerPattern output = new BuzzerPattern();
            output.CyclesAmount = this.CyclesAmount;
            output.OffTime = this.OffTime;
            output.OnTime = this.OnTime;
            output.PauseTime = this.PauseTime;

            return output;
        }

        public static byte[] MangleObject(NimbleBuzzerPattern pattern)
        {
            try
            {
                return EVTEVO.BitMangling.ObjectMangle.ObjectToRawData(pattern, typeof(NimbleBuzzerPattern));
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw ex;
            }
        }

        public static byte[] GetBytes(NimbleBuzzerPattern pattern)
        {
            return MangleObject(pattern);
        }
    }

    /// <summary>
    /// Buzzer enable byte, four patterns and two reserved bytes; the default enables the buzzer
    /// with the four default patterns.
    /// </summary>
    [Serializable]
    public struct NimbleBuzzerIndicators
    {
        public byte BuzzerEnabled;
        public NimbleBuzzerPattern BuzzerRecordStartPattern;
        public NimbleBuzzerPattern BuzzerRecordStopPattern;
        public NimbleBuzzerPattern BuzzerErrorPattern;
        public NimbleBuzzerPattern BuzzerDisconnectedPattern;
        public byte Reserved1;
        public byte Reserved2;

        public static NimbleBuzzerIndicators GetDefaultObject()
        {
            NimbleBuzzerIndicators output = new NimbleBuzzerIndicators();
            output.BuzzerEnabled = 1;
            output.BuzzerRecordStartPattern = NimbleBuzzerPattern.GetDefaultRecordStartPattern();
            output.BuzzerRecordStopPattern = NimbleBuzzerPattern.GetDefaultRecordStopPattern();
            output.BuzzerErrorPattern = NimbleBuzzerPattern.GetDefaultErrorPattern();
            output.BuzzerDisconnectedPattern = NimbleBuzzerPattern.GetDefaultDisconnectedPattern();
            output.Reserved1 = 0;
            output.Reserved2 = 0;

            return output;
        }

        public BuzzerIndicators ConvertToClass()
        {
            BuzzerIndicators output = new BuzzerIndicators();
            // Only a stored 1 enables the buzzer, following the microphone indicator rule rather
            // than the nonzero rule used for input Enable.
            output.BuzzerEnabled = this.BuzzerEnabled == 1 ? true : false;
            output.BuzzerErrorPattern = this.BuzzerErrorPattern.ConvertToClass();
            output.BuzzerRecordStartPattern = this.BuzzerRecordStartPattern.ConvertToClass();
            output.BuzzerRecordStopPattern = this.BuzzerRecordStopPattern.ConvertToClass();
            output.BuzzerDisconnectedPattern = this.BuzzerDisconnectedPattern.ConvertToClass();

            return output;
        }
    }
}
