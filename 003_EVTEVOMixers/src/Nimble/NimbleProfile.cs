/*
 * Holds an editable Nimble profile as plain serializable objects and turns it into the
 * NimbleDataStructure sent to the device. NimbleProfile.ConvertToDataStructure starts from the
 * device defaults and hands each part down: each AudioInput fills one input slot and the matching
 * microphone slot, MicrophoneIndicators and BuzzerIndicators each build their own structure, and
 * each pattern class converts itself. Every int property is narrowed with a byte cast, so in an
 * unchecked context a value outside 0 to 255 wraps instead of failing; for example, 300 becomes
 * 44. Patterns left null keep the values of the default structure they would replace.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.Nimble
{
    /// <summary>
    /// Editable Nimble profile: six inputs, the microphone LED patterns and the buzzer. It is
    /// converted to NimbleDataStructure for the device and rebuilt from it on receive.
    /// </summary>
    [Serializable]
    public class NimbleProfile
    {
        /// <summary>
        /// The input list starts empty and every pattern starts null, so converting a new profile
        /// gives the default structure. The exceptions are the three version numbers, the buzzer
        /// switch and the checksum, which are written as 0.
        /// </summary>
        public NimbleProfile()
        {
            AudioInputs = new List<AudioInput>();
            MicrophoneLEDs = new MicrophoneIndicators();
            Buzzer = new BuzzerIndicators();
        }

        public int ProfileFormatVersionMajor { get; set; }
        public int ProfileFormatVersionMinor { get; set; }
        public int ProfileFormatVersionRevision { get; set; }
        public List<AudioInput> AudioInputs { get; set; }
        public MicrophoneIndicators MicrophoneLEDs { get; set; }
        public BuzzerIndicators Buzzer { get; set; }
        public byte Checksum { get; set; }

        /// <summary>
        /// The profile is built by translating the device's default structure, so the editor
        /// defaults and the device defaults come from one source.
        /// </summary>
        public static NimbleProfile GetDefaultProfile()
        {
            return NimbleDataStructure.TranslateToProfile(NimbleDataStructure.GetDefaultProfile());
        }

        /// <summary>
        /// Always six inputs: missing ones get the defaults, and inputs past six are left out.
        /// </summary>
        public NimbleDataStructure ConvertToDataStructure()
        {
            // Starting from the default structure is what fills the input slots the list does not
            // reach, and any field this class never sets.
            NimbleDataStructure output = NimbleDataStructure.GetDefaultProfile();
            // Each version number is cast to byte, so a value of 256 is written as 0.
            output.ProfileFormatVersionMajor = (byte)ProfileFormatVersionMajor;
            output.ProfileFormatVersionMinor = (byte)ProfileFormatVersionMinor;
            output.ProfileFormatVersionRevision = (byte)ProfileFormatVersionRevision;
            // The list order picks the slot, not AudioInput.Position: the first list entry fills
            // slot 0 even if its Position is 3.
            for (int index = 0; index < AudioInputs.Count && index < output.AudioInputs.Length; index++)
            {
                // Passing the array elements as out arguments replaces slot index in both
                // AudioInputs and MicSettings. This keeps each input aligned with its microphone.
                AudioInputs[index].ConvertToDataStructures(out output.AudioInputs[index], out output.MicSettings[index]);
            }
            output.MicrophoneLEDs = MicrophoneLEDs.ConvertToDataStructure();
            output.Buzzer = Buzzer.ConvertToDataStructure();
            // The checksum is copied as stored; nothing here recomputes it after the other fields
            // are edited.
            output.Checksum = Checksum;
            return output;
        }
    }

    /// <summary>
    /// One Nimble input and its microphone.
    /// </summary>
    [Serializable]
    public class AudioInput
    {
        /// <summary>
        /// Creating the microphone here keeps ConvertToDataStructures from meeting a null
        /// MicrophoneInfo; if the property is later set to null, that call throws.
        /// </summary>
        public AudioInput()
        {
            MicrophoneInfo = new Microphone();
        }

        /// <summary>
        /// 1-based input number.
        /// </summary>
        public int Position { get; set; }
        public bool IsEnabled { get; set; }
        public int Gain { get; set; }
        public NimblePreampGains PreampGain { get; set; }
        public AudioInputTypes Type { get; set; }
        public bool IsMuted { get; set; }
        public Microphone MicrophoneInfo { get; set; }

        /// <summary>
        /// Both outputs are built fresh from their own GetDefaultObject results, so any field this
        /// class lacks takes those defaults rather than the values in the profile's default slot.
        /// IsMuted and Position are not written.
        /// </summary>
        public void ConvertToDataStructures(out NimbleAudioInputSettings inputSettings, out NimbleMicrophoneSettings micSettings)
        {
            inputSettings = NimbleAudioInputSettings.GetDefaultObject();
            inputSettings.Enable = (byte)(IsEnabled ? 1 : 0);
            // Gain is narrowed to a byte, so a value of -1 is written as 255.
            inputSettings.Gain = (byte)Gain;
            inputSettings.AudioInputType = Type;
            inputSettings.MicPreampGain = PreampGain;
            micSettings = MicrophoneInfo.ConvertToDataStructure();
        }
    }

    /// <summary>
    /// A Nimble microphone's button action and indicator switches.
    /// </summary>
    [Serializable]
    public class Microphone
    {
        public NimbleMicActions MicrophoneAction { get; set; }
        public bool RecordIndicatorEnabled { get; set; }
        public bool MuteIndicatorEnabled { get; set; }
        public bool TalkIndicatorEnabled { get; set; }
        public bool DisconnectIndicatorEnabled { get; set; }
        public bool ButtonOptionIndicatorEnabled { get; set; }
        public bool NotifyIndicatorOption { get; set; }

        /// <summary>
        /// Each switch becomes 1 or 0; NotifyIndicatorOption is the switch for
        /// NotifyIndicatorEnable.
        /// </summary>
        public NimbleMicrophoneSettings ConvertToDataStructure()
        {
            NimbleMicrophoneSettings output = NimbleMicrophoneSettings.GetDefaultObject();
            output.ButtonAction = MicrophoneAction;
            output.RecordIndicatorEnable = (byte)(RecordIndicatorEnabled ? 1 : 0);
            output.MuteIndicatorEnable = (byte)(MuteIndicatorEnabled ? 1 : 0);
            output.TalkIndicatorEnable = (byte)(TalkIndicatorEnabled ? 1 : 0);
            output.DisconnectedIndicatorEnable = (byte)(DisconnectIndicatorEnabled ? 1 : 0);
            output.ButtonOptionIndicatorEnable = (byte)(ButtonOptionIndicatorEnabled ? 1 : 0);
            output.NotifyIndicatorEnable = (byte)(NotifyIndicatorOption ? 1 : 0);
            return output;
        }
    }

    /// <summary>
    /// A microphone LED pattern: cycles, then on and off times.
    /// </summary>
    [Serializable]
    public class LEDPattern
    {
        public int CyclesAmount { get; set; }
        public int OnTime { get; set; }
        public int OffTime { get; set; }

        /// <summary>
        /// Only the cycle count and the two times are set here, each cast to byte.
        /// </summary>
        public NimbleLEDPattern ConvertToDataStructure()
        {
            NimbleLEDPattern output = new NimbleLEDPattern();
            output.CyclesAmount = (byte)CyclesAmount;
            output.OnTime = (byte)OnTime;
            output.OffTime = (byte)OffTime;
            return output;
        }
    }

    /// <summary>
    /// A buzzer pattern: an LED pattern's times and a pause after each cycle.
    /// </summary>
    [Serializable]
    public class BuzzerPattern
    {
        public int CyclesAmount { get; set; }
        public int OnTime { get; set; }
        public int OffTime { get; set; }
        public int PauseTime { get; set; }

        /// <summary>
        /// Works like the LEDPattern conversion with the pause added; each value is cast to byte.
        /// </summary>
        public NimbleBuzzerPattern ConvertToDataStructure()
        {
            NimbleBuzzerPattern output = new NimbleBuzzerPattern();
            output.CyclesAmount = (byte)CyclesAmount;
            output.OnTime = (byte)OnTime;
            output.OffTime = (byte)OffTime;
            output.PauseTime = (byte)PauseTime;
            return output;
        }
    }

    /// <summary>
    /// The seven microphone LED patterns.
    /// </summary>
    [Serializable]
    public class MicrophoneIndicators
    {
        public LEDPattern MicorphoneRecordPattern { get; set; }
        public LEDPattern MicorphoneMutePattern { get; set; }
        public LEDPattern MicorphoneTalkPattern { get; set; }
        public LEDPattern MicorphoneDisconnectedPattern { get; set; }
        public LEDPattern MicorphoneOptionPattern { get; set; }
        public LEDPattern MicorphoneDemoPattern { get; set; }
        public LEDPattern MicorphoneNotifyPattern { get; set; }

        /// <summary>
        /// A null pattern leaves the one from NimbleMicrophoneIndicators.GetDefaultObject in place,
        /// so a profile can override only some of the seven patterns.
        /// </summary>
        public NimbleMicrophoneIndicators ConvertToDataStructure()
        {
            NimbleMicrophoneIndicators output = NimbleMicrophoneIndicators.GetDefaultObject();
            if (MicorphoneRecordPattern != null) output.MicorphoneRecordPattern = MicorphoneRecordPattern.ConvertToDataStructure();
            if (MicorphoneMutePattern != null) output.MicorphoneMutePattern = MicorphoneMutePattern.ConvertToDataStructure();
            if (MicorphoneTalkPattern != null) output.MicorphoneTalkPattern = MicorphoneTalkPattern.ConvertToDataStructure();
            if (MicorphoneDisconnectedPattern != null) output.MicorphoneDisconnectedPattern = MicorphoneDisconnectedPattern.ConvertToDataStructure();
            if (MicorphoneOptionPattern != null) output.MicorphoneOptionPattern = MicorphoneOptionPattern.ConvertToDataStructure();
            if (MicorphoneDemoPattern != null) output.MicorphoneDemoPattern = MicorphoneDemoPattern.ConvertToDataStructure();
            if (MicorphoneNotifyPattern != null) output.MicorphoneNotifyPattern = MicorphoneNotifyPattern.ConvertToDataStructure();
            return output;
        }
    }

    /// <summary>
    /// The buzzer switch and its four patterns.
    /// </summary>
    [Serializable]
    public class BuzzerIndicators
    {
        public bool BuzzerEnabled { get; set; }
        public BuzzerPattern BuzzerRecordStartPattern { get; set; }
        public BuzzerPattern BuzzerRecordStopPattern { get; set; }
        public BuzzerPattern BuzzerErrorPattern { get; set; }
        public BuzzerPattern BuzzerDisconnectedPattern { get; set; }

        /// <summary>
        /// BuzzerEnabled is always written, so a false switch turns the buzzer off even when every
        /// pattern is null and left at its default.
        /// </summary>
        public NimbleBuzzerIndicators ConvertToDataStructure()
        {
            NimbleBuzzerIndicators output = NimbleBuzzerIndicators.GetDefaultObject();
            output.BuzzerEnabled = (byte)(BuzzerEnabled ? 1 : 0);
            if (BuzzerRecordStartPattern != null) output.BuzzerRecordStartPattern = BuzzerRecordStartPattern.ConvertToDataStructure();
            if (BuzzerRecordStopPattern != null) output.BuzzerRecordStopPattern = BuzzerRecordStopPattern.ConvertToDataStructure();
            if (BuzzerErrorPattern != null) output.BuzzerErrorPattern = BuzzerErrorPattern.ConvertToDataStructure();
            if (BuzzerDisconnectedPattern != null) output.BuzzerDisconnectedPattern = BuzzerDisconnectedPattern.ConvertToDataStructure();
            return output;
        }
    }
}
