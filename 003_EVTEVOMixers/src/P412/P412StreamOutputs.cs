using System;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 record or backup stream outputs configuration.
    /// </summary>
    [Serializable]
    public class P412StreamOutputs
    {
        /// <summary>
        /// One record or backup stream; built from a struct and written back with GetStruct.
        /// </summary>
        private P412StreamOutputsStruct mStruct;

        /// <summary>
        /// Gets or sets a value indicating whether the record output is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if record output is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enable
        {
            get
            {
                return mStruct.Enable == 1 ? true : false;
            }
            set
            {
                mStruct.Enable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio input gain.
        /// </summary>
        /// <value>
        /// Audio input gain value in dB unit.
        /// </value>
        public int Gain
        {
            get
            {
                // Offset of 40: byte 40 reads as 0 dB, byte 55 as +15 dB.
                return mStruct.Gain - 40;
            }
            set
            {
                // Only -40 to +20 dB is accepted; others are ignored.
                if ((-40 <= value) && (value <= 20))
                    mStruct.Gain = (byte)(value + 40);
            }
        }
        /// <summary>
        /// Gets the raw input gain value.
        /// </summary>
        /// <value>
        /// The raw input gain value.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="Gain"/> to set/get real value.
        /// </remarks>
        [System.Xml.Serialization.XmlIgnore]
        public int RawGain
        {
            get
            {
                return mStruct.Gain;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio input list.
        /// </summary>
        /// <value>
        /// Boolean true if audio input is enabled,
        /// otherwise Boolean false.
        /// </value>
        public bool[] InEnable
        {
            get
            {
                return PUV.ConvertByteToBool(mStruct.InEnable);
            }
            set
            {
                // A null or empty array is replaced by 13 bytes before conversion so there is a
                // target to write to.
                if ((mStruct.InEnable == null) || (mStruct.InEnable.Length == 0))
                    mStruct.InEnable = new byte[13];
                PUV.ConvertBoolToByte(value, mStruct.InEnable);
            }
        }

        internal P412StreamOutputs(P412StreamOutputsStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412StreamOutputs"/> class.
        /// </summary>
        private P412StreamOutputs() : this (P412StreamOutputsStruct.GetDefault(0)) { }

        internal P412StreamOutputsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
