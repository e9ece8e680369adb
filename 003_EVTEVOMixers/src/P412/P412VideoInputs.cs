using System;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 video input configuration.
    /// </summary>
    [Serializable]
    public class P412VideoInputs
    {
        private P412VideoInputsStruct mStruct;

        /// <summary>
        /// Gets or sets the name of video input.
        /// </summary>
        /// <value>
        /// Name of video input.
        /// </value>
        public string Name
        {
            get
            {
                return P412Profile.GetNameString(mStruct.Name);
            }
            set
            {
                mStruct.Name = P412Profile.GetNameBytes(value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the video input is locked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if video input is locked; otherwise, <c>false</c>.
        /// </value>
        public bool VideoInLockEnable
        {
            get
            {
                return mStruct.VideoInLockEnable == 1 ? true : false;
            }
            set
            {
                mStruct.VideoInLockEnable = value ? (byte)1 : (byte)0;
            }
        }

        internal P412VideoInputs(P412VideoInputsStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412VideoInputs"/> class.
        /// </summary>
        /// <param name="iIndex">Index of input. Must be from 0 to 11.</param>
        public P412VideoInputs(int iIndex)
            : this(P412VideoInputsStruct.GetDefault(iIndex))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="P412VideoInputs"/> class.
        /// </summary>
        private P412VideoInputs() { }

        internal P412VideoInputsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
