/*
 * Defines the value structs that carry microphone and LED colour settings in device byte form.
 * Their ConvertToClass methods rebuild the editable Microphone and colour classes. ColorSettings
 * groups seven ColorPattern values; each ColorPattern holds a step count, exactly three
 * ColorStepPattern slots and a default-colour flag. ColorPattern also provides preset builders for
 * each LED state and converts itself to raw bytes and back through ObjectMangle. Every builder
 * assigns each struct field explicitly, because C# requires that before a struct local created
 * without new can be returned.
 */
using System;
using System.Runtime.InteropServices;
using EVTEVO.BitMangling;
using System.Diagnostics;

namespace EVTEVO.Mixers
{
    /// <summary>
    /// Flags are stored as bytes where 1 means enabled. The two reserved bytes are set to 0 by
    /// GetDefaultObject and are not read by ConvertToClass.
    /// </summary>
    [Serializable]
    public struct MicrophoneSettings
    {
        public HIDMixers.PickupPatterns PickupPattern;
        public HIDMixers.MicActions ButtonAction;
        public byte RecordIndicatorEnable;
        public byte MuteIndicatorEnable;
        public byte TalkIndicatorEnable;
        public byte DisconnectedIndicatorEnable;
        public byte ButtonOptionIndicatorEnable;
        public byte NotifyIndicatorEnable;
        public byte Reserved1;
        public byte Reserved2;

        /// <summary>
        /// Every field is assigned because m is never initialised with new. Adding a field to the
        /// struct without assigning it here is a compile error.
        /// </summary>
        public static MicrophoneSettings GetDefaultObject()
        {
            MicrophoneSettings m;
            m.PickupPattern = HIDMixers.PickupPatterns.OmniDirectional;
            m.ButtonAction = HIDMixers.MicActions.PushToMute;
            m.RecordIndicatorEnable = 1;
            m.MuteIndicatorEnable = 1;
            m.TalkIndicatorEnable = 0;
            m.DisconnectedIndicatorEnable = 1;
            m.ButtonOptionIndicatorEnable = 1;
            m.NotifyIndicatorEnable = 1;
            m.Reserved1 = 0;
            m.Reserved2 = 0;

            return m;
        }

        /// <summary>
        /// Only a byte of exactly 1 becomes true, so a flag byte of 2 reads as false.
        /// </summary>
        public Microphone ConvertToClass()
        {
            Microphone m = new Microphone();
            m.PickupPattern = this.PickupPattern;
            m.MicrophoneAction = this.ButtonAction;
            m.RecordIndicatorEnabled = this.RecordIndicatorEnable == 1 ? true : false;
            m.MuteIndicatorEnabled = this.MuteIndicatorEnable == 1 ? true : false;
            m.TalkIndicatorEnabled = this.TalkIndicatorEnable == 1 ? true : false;
            // This assignment must stay after RecordIndicatorEnabled, because that setter also
            // writes the disconnect flag. Swapping the two lines would leave the disconnect flag
            // equal to the record flag.
            m.DisconnectIndicatorEnabled = this.DisconnectedIndicatorEnable == 1 ? true : false;
            m.ButtonOptionIndicatorEnabled = this.ButtonOptionIndicatorEnable == 1 ? true : false;
            m.NotifyIndicatorOption = this.NotifyIndicatorEnable == 1 ? true : false;

            return m;
        }
    }

    [Serializable]
    public struct ColorStepPattern
    {
        public ColorTypes ColorType;
        public byte Hue;
        public byte Saturation;
        public byte Brightness;
        public byte Time;

        /// <summary>
        /// Widens each byte back to an int, so the values round-trip unchanged through
        /// MicrophoneColorPatternStep.ConvertToDataStructure.
        /// </summary>
        public MicrophoneColorPatternStep ConvertToClass()
        {
            MicrophoneColorPatternStep c = new MicrophoneColorPatternStep();
            c.ColorType = this.ColorType;
            c.Hue = this.Hue;
            c.Saturation = this.Saturation;
            c.Brightness = this.Brightness;
            c.Time = this.Time;

            return c;
        }
    }

    [Serializable]
    public struct ColorPattern
    {
        public byte StepsAmount;
        /// <summary>
        /// Marshalled as three inline ColorStepPattern structs. Every preset allocates exactly
        /// three entries to match this fixed size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.Struct)]
        public ColorStepPattern[] PatternSteps;
        public byte DefaultColorEnable;

        /// <summary>
        /// All three slots are converted and added regardless of StepsAmount. The resulting class
        /// always holds three steps, and StepCount carries the active count.
        /// </summary>
        public MicrophoneColorPattern ConvertToClass()
        {
            MicrophoneColorPattern steps = new MicrophoneColorPattern();
            steps.EnableDefaultColor = this.DefaultColorEnable == 1 ? true : false;
            steps.StepCount = this.StepsAmount;

            for (Int32 i = 0; i < this.PatternSteps.Length; i++)
            {
                MicrophoneColorPatternStep c = this.PatternSteps[i].ConvertToClass();
                steps.Steps.Add(c);
            }

            return steps;
        }

        /// <summary>
        /// Only a pattern equal to the green preset reads as green; every other pattern, including
        /// the other colour presets, maps to red. Equals skips Brightness, so a green record
        /// pattern whose brightness was rescaled still matches.
        /// </summary>
        public static RecordColors GetRecordColor(ColorPattern pattern)
        {
            if (pattern.Equals(GetGreenRecordPattern()))
            {
                return RecordColors.Green;
            }
            else
            {
                return RecordColors.Red; 
            }
        }

        /// <summary>
        /// Any value other than Green gets the red preset. The blue, yellow, cyan, purple and
        /// orange builders are not used by this method.
        /// </summary>
        public static ColorPattern GetRecordColorPattern(RecordColors color)
        {
            if (color == RecordColors.Green)
            {
                return GetGreenRecordPattern();
            }
            else
            {
                return GetRedRecordPattern();
            }
        }

        /// <summary>
        /// Builds a single solid step with full saturation and brightness, time 0 and the default
        /// colour off. The other record-colour builders share this shape and differ only in Hue.
        /// </summary>
        private static ColorPattern GetRedRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            // Slots 1 and 2 are left as all-zero steps.
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetGreenRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x3C;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetBlueRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x78;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetYellowRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x1E;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetCyanRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x5A;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetPurpleRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x96;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetOrangeRecordPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0x0F;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        /// <summary>
        /// Builds three steps: a wave up and a wave down, each with time 12, then a solid step with
        /// time 0. All three use full saturation and brightness.
        /// </summary>
        public static ColorPattern GetDefaultDemoPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 3;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.WaveColorUp;
            step1.Hue = 60;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 12;
            steps.PatternSteps[0] = step1;

            ColorStepPattern step2;
            step2.ColorType = ColorTypes.WaveColorDown;
            step2.Hue = 59;
            step2.Saturation = 255;
            step2.Brightness = 255;
            step2.Time = 12;
            steps.PatternSteps[1] = step2;

            ColorStepPattern step3;
            step3.ColorType = ColorTypes.Color;
            step3.Hue = 60;
            step3.Saturation = 255;
            step3.Brightness = 255;
            step3.Time = 0;
            steps.PatternSteps[2] = step3;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetDefaultNotifyPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.FlashBlackStartBlack;
            step1.Hue = 0x78;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 6;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        /// <summary>
        /// Builds two solid steps that differ in hue and brightness, each with time 2.
        /// </summary>
        public static ColorPattern GetDefaultDisconnectedPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 2;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 0;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 2;
            steps.PatternSteps[0] = step1;

            ColorStepPattern step2;
            step2.ColorType = ColorTypes.Color;
            step2.Hue = 30;
            step2.Saturation = 255;
            step2.Brightness = 192;
            step2.Time = 2;
            steps.PatternSteps[1] = step2;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        /// <summary>
        /// This is the only preset in this struct that sets DefaultColorEnable to 1.
        /// </summary>
        public static ColorPattern GetDefaultButtonOptionPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.Color;
            step1.Hue = 120;
            step1.Saturation = 255;
            step1.Brightness = 255;
            step1.Time = 0;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x01;

            return steps;
        }

        /// <summary>
        /// Builds one flashing step at reduced brightness with time 6; the talk preset has the same
        /// shape with a different hue.
        /// </summary>
        public static ColorPattern GetDefaultMutePattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.FlashBlackStartBlack;
            step1.Hue = 30;
            step1.Saturation = 255;
            step1.Brightness = 192;
            step1.Time = 6;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        public static ColorPattern GetDefaultTalkPattern()
        {
            ColorPattern steps;
            steps.StepsAmount = 1;
            steps.PatternSteps = new ColorStepPattern[3];

            ColorStepPattern step1;
            step1.ColorType = ColorTypes.FlashBlackStartBlack;
            step1.Hue = 60;
            step1.Saturation = 255;
            step1.Brightness = 192;
            step1.Time = 6;
            steps.PatternSteps[0] = step1;

            steps.DefaultColorEnable = 0x00;

            return steps;
        }

        /// <summary>
        /// Compares the default flag, the step count and, for every slot in this pattern, the
        /// colour type, hue, saturation and time. Brightness is not compared. All slots are checked
        /// even past StepsAmount. The method overloads object.Equals rather than overriding it, so
        /// it is called only when the argument is typed as ColorPattern.
        /// </summary>
        public bool Equals(ColorPattern obj)
        {
            // Compare values to the argument
            if (obj.DefaultColorEnable != this.DefaultColorEnable)
            {
                return (false);
            }
            if (obj.StepsAmount != this.StepsAmount)
            {
                return (false);
            }
            for (Int32 i = 0; i < this.PatternSteps.Length; i++)
            {
                if (!obj.PatternSteps[i].ColorType.Equals(this.PatternSteps[i].ColorType) ||
                    !obj.PatternSteps[i].Hue.Equals(this.PatternSteps[i].Hue) ||
                    !obj.PatternSteps[i].Saturation.Equals(this.PatternSteps[i].Saturation) ||
                    !obj.PatternSteps[i].Time.Equals(this.PatternSteps[i].Time))
                {
                    return (false);
                }
            }

            return (true);
        }

        /// <summary>
        /// The method to Convert a Structure to an Array of Bytes
        /// </summary>
        public static Byte[] MangleObject(ColorPattern pattern)
        {
            // Converts the struct to bytes through ObjectMangle.ObjectToRawData. Any failure is
            // logged through Trace and thrown again to the caller.
            try
            {
                Byte[] data = ObjectMangle.ObjectToRawData(pattern, typeof(ColorPattern));
                return (data);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Gets the Bytes
        /// </summary>
        public static Byte[] GetBytes(ColorPattern pattern)
        {
            // Does the same as MangleObject.
            return (MangleObject(pattern));
        }

        /// <summary>
        /// The method to Convert a Byte Array to a Structure
        /// </summary>
        public static ColorPattern DeMangleObject(Byte[] data)
        {
            // Reverses MangleObject: ObjectMangle.RawDataToObject builds the struct from the
            // bytes, and any failure is logged through Trace, then rethrown.
            try
            {
                ColorPattern pattern = new ColorPattern();
                Object o;

                o = ObjectMangle.RawDataToObject(ref data, typeof(ColorPattern));
                pattern = (ColorPattern)o;

                return (pattern);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Loads from the Bytes
        /// </summary>
        public static ColorPattern LoadBytes(Byte[] data)
        {
            return (DeMangleObject(data));
        }
    }

    /// <summary>
    /// Holds the record colour plus six state patterns, matching MicrophoneColorSettings field for
    /// field.
    /// </summary>
    [Serializable]
    public struct ColorSettings
    {
        public ColorPattern RecordColor;
        public ColorPattern MutePattern;
        public ColorPattern TalkPattern;
        public ColorPattern DisconnectedPattern;
        public ColorPattern ButtonOptionPattern;
        public ColorPattern DemoColorPattern;
        public ColorPattern NotifyPattern;

        /// <summary>
        /// The defaults are the red record colour at full brightness plus each state's preset
        /// pattern.
        /// </summary>
        public static ColorSettings GetDefaultObject()
        {
            ColorSettings settings;

            settings.RecordColor = ColorPattern.GetRecordColorPattern(RecordColors.Red);
            settings.MutePattern = ColorPattern.GetDefaultMutePattern();
            settings.TalkPattern = ColorPattern.GetDefaultTalkPattern();
            settings.DisconnectedPattern = ColorPattern.GetDefaultDisconnectedPattern();
            settings.NotifyPattern = ColorPattern.GetDefaultNotifyPattern();
            settings.ButtonOptionPattern = ColorPattern.GetDefaultButtonOptionPattern();
            settings.DemoColorPattern = ColorPattern.GetDefaultDemoPattern();

            return settings;
        }

        public MicrophoneColorSettings ConvertToClass()
        {
            MicrophoneColorSettings settings = new MicrophoneColorSettings();

            // The colour is recovered by comparison with the green preset. Brightness is recovered
            // by dividing step 0's byte by 2.55 and rounding, so 255 gives 100 and 153 gives 60.
            settings.RecordColor = ColorPattern.GetRecordColor(this.RecordColor);
            settings.RecordBrightness = (Int32)Math.Round(RecordColor.PatternSteps[0].Brightness / 2.55);

            settings.MutePattern = this.MutePattern.ConvertToClass();
            settings.TalkPattern = this.TalkPattern.ConvertToClass();
            settings.DisconnectedPattern = this.DisconnectedPattern.ConvertToClass();
            settings.ButtonPattern = this.ButtonOptionPattern.ConvertToClass();
            settings.DemoPattern = this.DemoColorPattern.ConvertToClass();
            settings.NotifyPattern = this.NotifyPattern.ConvertToClass();

            return settings;
        }
    }
}
