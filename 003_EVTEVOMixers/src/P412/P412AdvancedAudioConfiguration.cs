using System;
using System.Xml.Serialization;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 advanced audio configuration.
    /// </summary>
    [Serializable]
    public class P412AdvancedAudioConfiguration
    {
        /// <summary>
        /// Values are stored with offsets or scales and shown in dB or ms; setters ignore
        /// out-of-range input.
        /// </summary>
        private P412AdvancedAudioConfigurationStruct mStruct;

        /// <summary>
        /// Gets or sets a value indicating the audio tallies threshold.
        /// </summary>
        /// <value>
        /// Audio tallies threshold in dB unit.
        /// </value>
        public int AudioTalliesAbsoluteActivation
        {
            get
            {
                // Offset of 50: byte 10 reads as -40 dB, byte 30 as -20 dB.
                return mStruct.AudioTalliesAbsoluteActivation - 50;
            }
            set
            {
                // Only -40 to -20 dB is accepted; -30 is stored as byte 20.
                if ((-40 <= value) && (value <= -20))
                    mStruct.AudioTalliesAbsoluteActivation = (byte)(value + 50);
            }
        }
        /// <summary>
        /// Gets or sets the audio tallies level that is relative to the noise floor.
        /// </summary>
        /// <value>
        /// Audio tallies (of Noise Floor) in dB unit.
        /// </value>
        public int AudioTalliesRelativeActivation
        {
            get
            {
                return mStruct.AudioTalliesRelativeActivation;
            }
            set
            {
                if((2 <= value) && (value <= 10))
                    mStruct.AudioTalliesRelativeActivation = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets the tally release time.
        /// </summary>
        /// <value>
        /// Tally release time in ms unit.
        /// </value>
        public int TallyReleaseTime
        {
            get
            {
                // Stored in units of 10 ms: byte 25 reads as 250 ms.
                return mStruct.TallyReleaseTime * 10;
            }
            set
            {
                // 20 to 2000 ms is accepted; division truncates, so 255 ms is stored as 25 and
                // reads back as 250.
                if((2 * 10 <= value) && (value <= 2000))
                    mStruct.TallyReleaseTime = (byte)(value/10);
            }
        }
        /// <summary>
        /// Gets or sets the PA attenuation during PA is being inactive.
        /// </summary>
        /// <value>
        /// PA attenuation in dB unit.
        /// </value>
        public int PAInactiveAttenuation
        {
            get
            {
                return mStruct.PAInactiveAttenuation;
            }
            set
            {
                // Only 10 to 24 dB is accepted; the value is stored unchanged.
                if ((10 <= value) && (value <= 24))
                    mStruct.PAInactiveAttenuation = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the level to which audio cleanup is performed.
        /// </summary>
        /// <value>
        /// Noise floor in dB unit.
        /// </value>
        public int NoiseFloor
        {
            get
            {
                return mStruct.NoiseFloor - 50;
            }
            set
            {
                // Offset of 50: -50 dB is stored as 0 and -20 dB as 30.
                if((-50 <= value) && (value <= -20))
                    mStruct.NoiseFloor = (byte)(value + 50);
            }
        }

        public int CommonModeRejectionGlobal
        {
            // Index 0 of the array is the global value; indexes 1 to 3 are the groups.
            get { return mStruct.CommonModeRejection[0]; }
            set
            {
                if ((1 <= value) && (value <= 10))
                    mStruct.CommonModeRejection[0] = (byte)value;
            }
        }
        public int CommonModeRejectionGroup1
        {
            get { return mStruct.CommonModeRejection[1]; }
            set
            {
                if ((1 <= value) && (value <= 10))
                    mStruct.CommonModeRejection[1] = (byte)value;
            }
        }
        public int CommonModeRejectionGroup2
        {
            get { return mStruct.CommonModeRejection[2]; }
            set
            {
                if ((1 <= value) && (value <= 10))
                    mStruct.CommonModeRejection[2] = (byte)value;
            }
        }
        public int CommonModeRejectionGroup3
        {
            get { return mStruct.CommonModeRejection[3]; }
            set
            {
                if ((1 <= value) && (value <= 10))
                    mStruct.CommonModeRejection[3] = (byte)value;
            }
        }

        internal P412AdvancedAudioConfiguration(P412AdvancedAudioConfigurationStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412AdvancedAudioConfiguration"/> class.
        /// </summary>
        public P412AdvancedAudioConfiguration()
            : this(P412AdvancedAudioConfigurationStruct.GetDefault())
        {
        }

        internal P412AdvancedAudioConfigurationStruct GetStruct()
        {
            return mStruct;
        }
    }
}
