/*
 * Holds one step of a color pattern as a byte record: a color type plus hue, saturation,
 * brightness and a time byte. Each value is stored only when it is in range, so an invalid value
 * leaves the old byte in place.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412ColorStepPattern
    {
        private P412ColorStepPatternStruct mStruct;

        public ColorTypes ColorType
        {
            get
            {
                return (ColorTypes)mStruct.ColorType;
            }
            set
            {
                mStruct.ColorType = (byte)value;
            }
        }
        public int Hue
        {
            get
            {
                return mStruct.H;
            }
            set
            {
                // Hue stops at 179, while the other channels span the full byte from 0 to 255.
                if((0 <= value) && (value <= 179))
                    mStruct.H = (byte)value;
            }
        }
        public int Saturation
        {
            get
            {
                return mStruct.S;
            }
            set
            {
                if((0 <= value) && (value <= 255))
                    mStruct.S = (byte)value;
            }
        }
        public int Brightness
        {
            get
            {
                return mStruct.B;
            }
            set
            {
                if((0 <= value) && (value <= 255))
                    mStruct.B = (byte)value;
            }
        }
        public int Time
        {
            get
            {
                return mStruct.Time;
            }
            set
            {
                // The check covers the whole byte range, so any int outside 0 to 255 is ignored
                // rather than wrapped by the cast.
                if((0 <= value) && (value <= 255))
                    mStruct.Time = (byte)value;
            }
        }

        internal P412ColorStepPattern(P412ColorStepPatternStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// The default starts from a record built with five zero arguments.
        /// </summary>
        public P412ColorStepPattern()
            : this(P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0))
        {
		}

        internal P412ColorStepPatternStruct GetStruct()
        {
            return mStruct;
        }
    }
}
