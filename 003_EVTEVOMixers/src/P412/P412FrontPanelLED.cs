using System;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// The P412 front panel LED is serializable, making it binary serializable.
    /// </summary>
    [Serializable]
    public class P412FrontPanelLED
    {
        /// <summary>
        /// The values in the P412FrontPanelLEDStruct hold the settings of the LED light strip.
        /// </summary>
        private P412FrontPanelLEDStruct mStruct;



        /// <summary>
        /// A get/set for the LED brightness property.
        /// </summary>
        public int Brightness
        {
            // The getter returns the stored byte, so the value is always 0 to 255 even though the
            // setter only accepts 0 to 100.
            get { return (int)mStruct.Brightness; }
            set
            {
                // Out-of-range values are ignored silently rather than clamped or rejected with an
                // exception, so the previous brightness is kept.
                if ( value >= 0
                    && value <= 100)
                    mStruct.Brightness = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the Common LED Color Enable flag.
        /// </summary>
        public bool CommonLEDColorEnable
        {
            // Only a stored 1 reads as true; any other nonzero byte reads as false.
            get { return (mStruct.CommonLEDColorEnable == 1); }
            set { mStruct.CommonLEDColorEnable = ((value) ? (byte)1 : (byte)0); }
        }

        /// <summary>
        /// A get/set for the Common LED Red value.
        /// </summary>
        public int CommonRed
        {
            // CommonRGB holds red, green and blue at indexes 0, 1 and 2; the same order is used
            // for every color array in this struct.
            get { return (int)mStruct.CommonRGB[0]; }
            set
            {
                // Values outside 0 to 255 are dropped without error, which keeps the cast to byte
                // from wrapping.
                if (value >= 0
                    && value <= 255)
                    mStruct.CommonRGB[0] = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the Common LED Green value.
        /// </summary>
        public int CommonGreen
        {
            get { return (int)mStruct.CommonRGB[1]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.CommonRGB[1] = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the Common LED Blue value.
        /// </summary>
        public int CommonBlue
        {
            get { return (int)mStruct.CommonRGB[2]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.CommonRGB[2] = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the In Mute Display Enable flag.
        /// </summary>
        public bool InMuteDisplayEnable
        {
            get { return (mStruct.InMuteDisplayEnable == 1); }
            set { mStruct.InMuteDisplayEnable = ((value) ? (byte)1 : (byte)0); }
        }

        /// <summary>
        /// Stored as 1 for true and 0 for false; only 1 reads back as true.
        /// </summary>
        public bool InDisabledDisplayEnable
        {
            get { return (mStruct.InDisabledDisplayEnable == 1); }
            set { mStruct.InDisabledDisplayEnable = ((value) ? (byte)1 : (byte)0); }
        }

        public bool InFailedDisplayEnable
        {
            get { return (mStruct.InFailedDisplayEnable == 1); }
            set { mStruct.InFailedDisplayEnable = ((value) ? (byte)1 : (byte)0); }
        }

        /// <summary>
        /// A get/set for the In Mute mode Red value.
        /// </summary>
        public int InMuteRed
        {
            // Index 0 is red, 1 is green and 2 is blue.
            get { return mStruct.InMuteDisplayColor[0]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InMuteDisplayColor[0] = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the In Mute mode Green value.
        /// </summary>
        public int InMuteGreen
        {
            get { return mStruct.InMuteDisplayColor[1]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InMuteDisplayColor[1] = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the In Mute mode Blue value.
        /// </summary>
        public int InMuteBlue
        {
            get { return mStruct.InMuteDisplayColor[2]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InMuteDisplayColor[2] = (byte)value;
            }
        }


        /// <summary>
        /// Setters on these color channels ignore values outside 0 to 255 and keep the old value.
        /// </summary>
        public int InDisabledRed
        {
            get { return mStruct.InDisabledDisplayColor[0]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InDisabledDisplayColor[0] = (byte)value;
            }
        }

        public int InDisabledGreen
        {
            get { return mStruct.InDisabledDisplayColor[1]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InDisabledDisplayColor[1] = (byte)value;
            }
        }

        public int InDisabledBlue
        {
            get { return mStruct.InDisabledDisplayColor[2]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InDisabledDisplayColor[2] = (byte)value;
            }
        }


        public int InFailedRed
        {
            get { return mStruct.InFailedDisplayColor[0]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InFailedDisplayColor[0] = (byte)value;
            }
        }

        public int InFailedGreen
        {
            get { return mStruct.InFailedDisplayColor[1]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InFailedDisplayColor[1] = (byte)value;
            }
        }

        public int InFailedBlue
        {
            get { return mStruct.InFailedDisplayColor[2]; }
            set
            {
                if (value >= 0
                    && value <= 255)
                    mStruct.InFailedDisplayColor[2] = (byte)value;
            }
        }



        /// <summary>
        /// A get/set for the microphone absolute activation level.
        /// </summary>
        public int MicrophoneAbsoluteActivationLevel
        {
            // The byte is stored with an offset of 50, so a stored 15 reads as -35.
            get { return mStruct.AbsoluteActivationLevel - 50; }
            set
            {
                // Accepted range is -40 to -20, stored as bytes 10 to 30; anything else leaves the
                // value unchanged.
                if (value >= -40
                    && value <= -20)
                    mStruct.AbsoluteActivationLevel = (byte)(value + 50);
            }
        }

        /// <summary>
        /// A get/set for the microphone relative activation level.
        /// </summary>
        public int MicrophoneRelativeActivationLevel
        {
            get { return mStruct.RelativeActivationLevel; }
            set
            {
                // Values outside 2 to 10 are ignored.
                if (value >= 2
                    && value <= 10)
                    mStruct.RelativeActivationLevel = (byte)value;
            }
        }

        /// <summary>
        /// A get/set for the microphone indicator release time.
        /// </summary>
        public int IndicatorReleaseTime
        {
            // Stored in units of 10, so a stored 8 reads as 80.
            get { return (int)(mStruct.IndicatorReleaseTime * 10); }
            set
            {
                // Integer division drops the remainder, so setting 125 stores 12 and reads back as
                // 120. The range 20 to 2000 maps to bytes 2 to 200.
                if (value >= 20
                    && value <= 2000)
                    mStruct.IndicatorReleaseTime = (byte)(value / 10);
            }
        }

        /// <summary>
        /// A constructor that takes a P412FrontPanelLEDStruct as it's parameter.
        /// </summary>
        /// <param name="theStruct">The LED settings structure.</param>
        internal P412FrontPanelLED(P412FrontPanelLEDStruct theStruct)
        {
            // The struct is copied by value, but its color arrays are references that stay shared
            // with the caller's struct.
            this.mStruct = theStruct;
        }

        /// <summary>
        /// A default constructor that initializes the struct to the defaults.
        /// </summary>
        public P412FrontPanelLED() : this(P412FrontPanelLEDStruct.GetDefault())
        {
        }


        /// <summary>
        /// Returns the P412FrontPanelLEDStruct.
        /// </summary>
        internal P412FrontPanelLEDStruct GetStruct()
        {
            // The returned copy shares the color arrays with this object, so writing to them
            // changes this object too.
            return this.mStruct;
        }
    }
}
