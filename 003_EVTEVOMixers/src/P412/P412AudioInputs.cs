/*
 * Wraps one audio input's stored settings struct and exposes its bytes as typed properties. It
 * converts enums to and from bytes and applies an offset to gain. Setters that check a range drop
 * any value outside it and keep the old byte. GetStruct hands the current struct back to internal
 * callers.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412AudioInputs
    {
        P412AudioInputsStruct mStruct;

        public string Name
        {
            get { return P412Profile.GetNameString(mStruct.Name); }
            set { mStruct.Name = P412Profile.GetNameBytes(value); }
        }

        /// <summary>
        /// The stored byte runs 0..60 and reads as -40..20. For example, a byte of 46 reads as 6,
        /// and setting -10 stores 30. A value outside -40..20 is ignored with no error, and the old
        /// byte stays.
        /// </summary>
        public int Gain
        {
            get { return mStruct.Gain - 40; }
            set
            {
                if (-40 <= value && value <= 20)
                {
                    mStruct.Gain = (byte)(value + 40);
                }
                
            }
        }

        /// <summary>
        /// Exposes the byte without the offset. It is read-only and left out of XML output, so only
        /// Gain round-trips through serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int RawGain
        {
            get { return mStruct.Gain; }
        }

        public AudioInputType AudioInputType
        {
            get { return (AudioInputType)mStruct.AudioInputType; }
            set { mStruct.AudioInputType = (byte)value; }
        }

        //(0..11, 254, 255)
        public int VideoInputAssignment
        {
            get { return mStruct.VideoInputAssignment; }
            set
            {
                // Accepts 0 through 11, plus 254 and 255. Any other value, such as 12 or -1,
                // leaves the stored byte unchanged.
                if ((0 <= value && value <= 11) || value == 254 || value == 255)
                {
                    mStruct.VideoInputAssignment = (byte)value;
                }
            }
        }

        //0~11
        public int DefaultColor
        {
            get { return mStruct.DefaultColor; }
            set
            {
                if (0 <= value && value <= 11)
                {
                    mStruct.DefaultColor = (byte)value;
                }
            }
        }

        public CommonModeGroup CommonModeGroup
        {
            get { return (CommonModeGroup)mStruct.CommonModeGroup; }
            set { mStruct.CommonModeGroup = (byte)value; }
        }

        public HPF HPF
        {
            get { return (HPF)mStruct.HPF; }
            set { mStruct.HPF = (byte)value; }
        }

        public LPF LPF
        {
            get { return (LPF)mStruct.LPF; }
            set { mStruct.LPF = (byte)value; }
        }

        //2 to 8
        public int AdaptiveNoiseInterval
        {
            get { return mStruct.AdaptiveNoiseInterval; }
            set
            {
                if (2 <= value && value <= 8)
                {
                    mStruct.AdaptiveNoiseInterval = (byte)value;
                }
            }
        }
                
        internal P412AudioInputs(P412AudioInputsStruct theStruct)
        {
            mStruct = theStruct;

        }

        public P412AudioInputs(int iIndex)
            : this(P412AudioInputsStruct.GetDefault(iIndex))
        {
        }

        /// <summary>
        /// Leaves mStruct at its default value, in which Gain reads as -40 because its byte is
        /// zero.
        /// </summary>
        private P412AudioInputs()
        {
        }

        internal P412AudioInputsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
