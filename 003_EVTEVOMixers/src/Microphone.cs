/*
 * Holds editable microphone, output attenuation and LED colour settings as classes and flattens
 * them into the byte-oriented structs MicrophoneSettings, ColorSettings, ColorPattern and
 * ColorStepPattern. AudioOutputAttenuation reduces itself to an enable byte and an attenuation
 * byte in the range 0–15. Microphone builds a MicrophoneSettings. MicrophoneColorSettings builds a
 * ColorSettings by converting each of its six MicrophoneColorPattern objects; each of those
 * converts up to three MicrophoneColorPatternStep objects into a fixed three-slot ColorPattern.
 * The structs' ConvertToClass methods run the reverse path, so a field added on one side needs a
 * matching change on the other.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers
{
    /// <summary>
    /// Keeps one output's position, enable, mute and attenuation values. GetConvertData emits only
    /// the enable and attenuation values; Position and IsMuted are only stored.
    /// </summary>
    [Serializable]
    public class AudioOutputAttenuation
    {
        private Int32 position;
        private Boolean isEnabled;
        private Boolean isMuted;
        private Int32 inputAttenuation;

        public AudioOutputAttenuation()
        {
        }

        public AudioOutputAttenuation(Int32 _position, Boolean _enabled, Boolean _isMuted, Int32 _attenuation)
        {
            this.position = _position;
            this.isEnabled = _enabled;
            this.isMuted = _isMuted;
            this.inputAttenuation = _attenuation;
        }

        public Int32 Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public Boolean IsEnabled
        {
            get { return this.isEnabled; }
            set { this.isEnabled = value; }
        }

        public Boolean IsMuted
        {
            get { return this.isMuted; }
            set { this.isMuted = value; }
        }

        public Int32 Attenuation
        {
            get { return this.inputAttenuation; }
            set { this.inputAttenuation = value; }
        }

        /// <summary>
        /// Enable becomes 1 or 0. An attenuation already in 0–15 passes through unchanged. Outside
        /// that range the sign is dropped and the magnitude is capped at 15, so -5 gives 5, 20
        /// gives 15 and -40 gives 15.
        /// </summary>
        public void GetConvertData(out Byte enable, out Byte attenuation)
        {
            enable = this.isEnabled ? (byte)0x01 : (byte)0x00;

            if (this.inputAttenuation >= 0 && this.inputAttenuation < 16)
            {
                attenuation = (byte)this.inputAttenuation;
            }
            else
            {
                Int32 temp = 0;

                if (this.inputAttenuation < 0)
                {
                    temp = 0 - this.inputAttenuation;
                }
                else
                {
                    temp = this.inputAttenuation;
                }

                if (temp > 15)
                {
                    temp = 15;
                }

                attenuation = (byte)temp;
            }
        }
    }

    /// <summary>
    /// Keeps the pickup pattern, the button action and six indicator flags; ConvertToDataStructure
    /// turns the flags into 0x01/0x00 bytes.
    /// </summary>
    [Serializable]
    public class Microphone
    {
        private HIDMixers.PickupPatterns pickupPattern;
        private HIDMixers.MicActions microphoneAction;
        private Boolean recordIndicatorEnabled;
        private Boolean muteIndicatorEnabled;
        private Boolean talkIndicatorEnabled;
        private Boolean disconnectIndicatorEnabled;
        private Boolean buttonOptionIndicatorEnabled;
        private Boolean notifyIndicatorEnabled;

        public Microphone()
        {
        }

        public Microphone(HIDMixers.PickupPatterns _pattern, HIDMixers.MicActions _action,
            Boolean _recordIsEnabled, Boolean _muteIsEnabled, Boolean _talkIsEnabled,
            Boolean _disconnectIsEnabled, Boolean _buttonIsEnabled, Boolean _notifyIsEnabled)
        {
            this.pickupPattern = _pattern;
            this.microphoneAction = _action;
            this.recordIndicatorEnabled = _recordIsEnabled;
            this.muteIndicatorEnabled = _muteIsEnabled;
            this.talkIndicatorEnabled = _talkIsEnabled;
            this.disconnectIndicatorEnabled = _disconnectIsEnabled;
            this.buttonOptionIndicatorEnabled = _buttonIsEnabled;
            this.notifyIndicatorEnabled = _notifyIsEnabled;
        }

        public HIDMixers.PickupPatterns PickupPattern
        {
            get { return this.pickupPattern; }
            set { this.pickupPattern = value; }
        }

        public HIDMixers.MicActions MicrophoneAction
        {
            get { return this.microphoneAction; }
            set { this.microphoneAction = value; }
        }

        public Boolean RecordIndicatorEnabled
        {
            get { return this.recordIndicatorEnabled; }
            // Setting the record flag also overwrites the disconnect flag with the same value.
            // Code that needs the two flags to differ must set DisconnectIndicatorEnabled after
            // this property.
            set
            {
                this.recordIndicatorEnabled = value;

                this.disconnectIndicatorEnabled = value;
            }
        }

        public Boolean MuteIndicatorEnabled
        {
            get { return this.muteIndicatorEnabled; }
            set { this.muteIndicatorEnabled = value; }
        }

        public Boolean TalkIndicatorEnabled
        {
            get { return this.talkIndicatorEnabled; }
            set { this.talkIndicatorEnabled = value; }
        }

        public Boolean DisconnectIndicatorEnabled
        {
            get { return this.disconnectIndicatorEnabled; }
            set { this.disconnectIndicatorEnabled = value; }
        }

        public Boolean ButtonOptionIndicatorEnabled
        {
            get { return this.buttonOptionIndicatorEnabled; }
            set { this.buttonOptionIndicatorEnabled = value; }
        }

        public Boolean NotifyIndicatorOption
        {
            get { return this.notifyIndicatorEnabled; }
            set { this.notifyIndicatorEnabled = value; }
        }

        /// <summary>
        /// Copies the pickup pattern and action straight across and turns each boolean into a 0x01
        /// or 0x00 byte. Reserved1 and Reserved2 stay 0 from the struct's default initialisation.
        /// </summary>
        public MicrophoneSettings ConvertToDataStructure()
        {
            MicrophoneSettings s = new MicrophoneSettings();

            s.PickupPattern = this.pickupPattern;
            s.ButtonAction = this.microphoneAction;

            s.RecordIndicatorEnable = this.recordIndicatorEnabled ? (byte)0x01 : (byte)0x00;

            // The mute and talk indicator bytes come from the button action, not from
            // MuteIndicatorEnabled or TalkIndicatorEnabled. Either mute action enables only the
            // mute indicator, and the talk actions or any other action enable only the talk
            // indicator.
            switch (s.ButtonAction)
            {
                case HIDMixers.MicActions.PushToMute:
                case HIDMixers.MicActions.HoldToMute:

                    s.MuteIndicatorEnable = 0x01;
                    s.TalkIndicatorEnable = 0x00;

                    break;
                case HIDMixers.MicActions.PushToTalk:
                case HIDMixers.MicActions.HoldToTalk:

                    s.MuteIndicatorEnable = 0x00;
                    s.TalkIndicatorEnable = 0x01;

                    break;
                default:

                    s.MuteIndicatorEnable = 0x00;
                    s.TalkIndicatorEnable = 0x01;

                    break;
            }

            s.DisconnectedIndicatorEnable = this.disconnectIndicatorEnabled ? (byte)0x01 : (byte)0x00;
            s.ButtonOptionIndicatorEnable = this.buttonOptionIndicatorEnabled ? (byte)0x01 : (byte)0x00;
            s.NotifyIndicatorEnable = this.notifyIndicatorEnabled ? (byte)0x01 : (byte)0x00;

            return (s);
        }
    }

    /// <summary>
    /// One step of an LED colour pattern, held as ints so it can be edited before it is packed into
    /// a ColorStepPattern.
    /// </summary>
    [Serializable]
    public class MicrophoneColorPatternStep
    {
        private ColorTypes colorType;
        private Int32 hue;
        private Int32 saturation;
        private Int32 brightness;
        private Int32 time;

        public MicrophoneColorPatternStep()
        {
        }

        public MicrophoneColorPatternStep(ColorTypes type, Int32 hue, Int32 saturation,
            Int32 brightness, Int32 time)
        {
            this.colorType = type;
            this.hue = hue;
            this.saturation = saturation;
            this.brightness = brightness;
            this.time = time;
        }

        public ColorTypes ColorType
        {
            get { return this.colorType; }
            set { this.colorType = value; }
        }

        public Int32 Hue
        {
            get { return this.hue; }
            set { this.hue = value; }
        }

        public Int32 Saturation
        {
            get { return this.saturation; }
            set { this.saturation = value; }
        }

        public Int32 Brightness
        {
            get { return this.brightness; }
            set { this.brightness = value; }
        }

        public Int32 Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        /// <summary>
        /// Each int is narrowed to a single byte with no range check. Hue, Saturation, Brightness
        /// and Time must stay within 0–255 to reach the struct with the same value.
        /// </summary>
        public ColorStepPattern ConvertToDataStructure()
        {
            ColorStepPattern c = new ColorStepPattern();

            c.ColorType = this.colorType;
            c.Hue = (Byte)this.hue;
            c.Saturation = (Byte)this.saturation;
            c.Brightness = (Byte)this.brightness;
            c.Time = (Byte)this.time;

            return (c);
        }
    }

    /// <summary>
    /// StepCount is stored separately from Steps and is not checked against Steps.Count. The
    /// three-argument constructor keeps the caller's list object rather than building a new one.
    /// </summary>
    [Serializable]
    public class MicrophoneColorPattern
    {
        private Int32 stepsAmount;
        private List<MicrophoneColorPatternStep> stepPattern;
        private Boolean defaultColorEnable;

        /// <summary>
        /// Starting with an empty list lets ColorPattern.ConvertToClass add steps straight away.
        /// </summary>
        public MicrophoneColorPattern()
        {
            this.stepPattern = new List<MicrophoneColorPatternStep>();
        }

        public MicrophoneColorPattern(Int32 stepCount, List<MicrophoneColorPatternStep> steps, Boolean enableDefaultColor)
        {
            this.stepsAmount = stepCount;
            this.stepPattern = steps;
            this.defaultColorEnable = enableDefaultColor;
        }

        public Int32 StepCount
        {
            get { return this.stepsAmount; }
            set { this.stepsAmount = value; }
        }

        public List<MicrophoneColorPatternStep> Steps
        {
            get { return this.stepPattern; }
            set { this.stepPattern = value; }
        }

        public Boolean EnableDefaultColor
        {
            get { return this.defaultColorEnable; }
            set { this.defaultColorEnable = value; }
        }

        public ColorPattern ConvertToDataStructure()
        {
            ColorPattern p = new ColorPattern();

            // StepsAmount is clamped to the range 1–3: 0 or a negative count gives 1, 7 gives 3,
            // and 2 stays 2.
            if (this.stepsAmount > 0 && this.stepsAmount < 4)
            {
                p.StepsAmount = (byte)this.stepsAmount;
            }
            else
            {
                if (this.stepsAmount < 1)
                {
                    p.StepsAmount = 0x01;
                }
                if (this.stepsAmount > 3)
                {
                    p.StepsAmount = 0x03;
                }
            }

            p.DefaultColorEnable = this.defaultColorEnable ? (byte)0x01 : (byte)0x00;

            // Exactly three slots are always filled, to match the struct's fixed three-element
            // array. List entries past the third are ignored, and missing ones become all-zero
            // steps, so a one-step list yields that step followed by two zero steps.
            p.PatternSteps = new ColorStepPattern[3];
            for (Int32 i = 0; i < p.PatternSteps.Length; i++)
            {
                if (this.stepPattern.Count <= i)
                {
                    p.PatternSteps[i] = new ColorStepPattern();
                }
                else
                {
                    p.PatternSteps[i] = this.stepPattern[i].ConvertToDataStructure();
                }
            }

            return (p);
        }
    }

    /// <summary>
    /// Groups the record colour and brightness with six state patterns. The parameterless
    /// constructor creates every pattern, so ConvertToDataStructure can convert each one without
    /// hitting a null.
    /// </summary>
    [Serializable]
    public class MicrophoneColorSettings
    {
        private RecordColors recordColor;
        /// <summary>
        /// Brightness as a percentage. ConvertToDataStructure scales it up to a 0–255 byte, and
        /// ColorSettings.ConvertToClass scales it back.
        /// </summary>
        private Int32 recordBrightness;
        private MicrophoneColorPattern muteColorPattern;
        private MicrophoneColorPattern talkColorPattern;
        private MicrophoneColorPattern disconnectedPattern;
        private MicrophoneColorPattern buttonOptionPattern;
        private MicrophoneColorPattern demoPattern;
        private MicrophoneColorPattern notifyPattern;

        public MicrophoneColorSettings()
        {
            this.muteColorPattern = new MicrophoneColorPattern();
            this.talkColorPattern = new MicrophoneColorPattern();
            this.disconnectedPattern = new MicrophoneColorPattern();
            this.buttonOptionPattern = new MicrophoneColorPattern();
            this.demoPattern = new MicrophoneColorPattern();
            this.notifyPattern = new MicrophoneColorPattern();
        }

        public MicrophoneColorSettings(RecordColors recColor, Int32 recBrightness, MicrophoneColorPattern mutePattern,
            MicrophoneColorPattern talkPattern, MicrophoneColorPattern disconnectedPattern,
            MicrophoneColorPattern buttonPattern, MicrophoneColorPattern demoPattern, MicrophoneColorPattern notifyPattern)
        {
            this.recordColor = recColor;
            this.recordBrightness = recBrightness;
            this.muteColorPattern = mutePattern;
            this.talkColorPattern = talkPattern;
            this.disconnectedPattern = disconnectedPattern;
            this.buttonOptionPattern = buttonPattern;
            this.demoPattern = demoPattern;
            this.notifyPattern = notifyPattern;
        }

        public RecordColors RecordColor
        {
            get { return this.recordColor; }
            set { this.recordColor = value; }
        }

        public Int32 RecordBrightness
        {
            get { return this.recordBrightness; }
            set { this.recordBrightness = value; }
        }

        public MicrophoneColorPattern MutePattern
        {
            get { return this.muteColorPattern; }
            set { this.muteColorPattern = value; }
        }

        public MicrophoneColorPattern TalkPattern
        {
            get { return this.talkColorPattern; }
            set { this.talkColorPattern = value; }
        }

        public MicrophoneColorPattern DisconnectedPattern
        {
            get { return this.disconnectedPattern; }
            set { this.disconnectedPattern = value; }
        }

        public MicrophoneColorPattern ButtonPattern
        {
            get { return this.buttonOptionPattern; }
            set { this.buttonOptionPattern = value; }
        }

        public MicrophoneColorPattern DemoPattern
        {
            get { return this.demoPattern; }
            set { this.demoPattern = value; }
        }

        public MicrophoneColorPattern NotifyPattern
        {
            get { return this.notifyPattern; }
            set { this.notifyPattern = value; }
        }

        public ColorSettings ConvertToDataStructure()
        {
            ColorSettings s = new ColorSettings();

            // The record pattern is rebuilt from a preset on every conversion. Only the colour
            // choice and the brightness carry over; every other step value is the preset's.
            s.RecordColor = ColorPattern.GetRecordColorPattern(this.recordColor);
            // Zero or negative brightness keeps the preset's 255. Otherwise the percentage is
            // multiplied by 2.55 and rounded, so 60 gives 153 and 100 gives 255.
            if (this.recordBrightness > 0)
            {
                s.RecordColor.PatternSteps[0].Brightness = (Byte)(Int32)Math.Round(this.recordBrightness * 2.55);
            }

            // Each pattern converts independently, and each one clamps its own step count and pads
            // to three steps.
            s.MutePattern = this.muteColorPattern.ConvertToDataStructure();
            s.TalkPattern = this.talkColorPattern.ConvertToDataStructure();
            s.DisconnectedPattern = this.disconnectedPattern.ConvertToDataStructure();
            s.ButtonOptionPattern = this.buttonOptionPattern.ConvertToDataStructure();
            s.DemoColorPattern = this.demoPattern.ConvertToDataStructure();
            s.NotifyPattern = this.notifyPattern.ConvertToDataStructure();

            return s;
        }
    }
}
