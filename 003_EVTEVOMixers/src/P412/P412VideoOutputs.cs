using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 video output configuration.
    /// </summary>
    [Serializable]
    public class P412VideoOutputs
    {
        private P412VideoOutputsStruct mStruct;

        /// <summary>
        /// Gets or sets the name of video output.
        /// </summary>
        /// <value>
        /// Name of video output.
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
        /// Gets or sets a value indicating whether the video output is locked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if video output is locked; otherwise, <c>false</c>.
        /// </value>
        public bool VideoOutLockEnable
        {
            get
            {
                return mStruct.VideoOutLockEnable == 1 ? true : false;
            }
            set
            {
                mStruct.VideoOutLockEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating which video input is enabled on the output.
        /// </summary>
        /// <value>
        /// Boolean true if the video input is enabled,
        /// otherwise Boolean false.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="SwitcherVInputsEnable"/> to set value using an overloaded method.
        /// </remarks>
        [XmlIgnore]
        public byte[] SwitcherVInputsEnableBytes
        {
            get
            {
                // A null or empty array is replaced by 12 bytes, one per video input.
                if ((mStruct.SwitcherVInputsEnable == null) || (mStruct.SwitcherVInputsEnable.Length == 0))
                    mStruct.SwitcherVInputsEnable = new byte[12];
                return mStruct.SwitcherVInputsEnable;
            }
            set
            {
                if ((mStruct.SwitcherVInputsEnable == null) || (mStruct.SwitcherVInputsEnable.Length == 0))
                    mStruct.SwitcherVInputsEnable = new byte[12];
                // A value of a different length is ignored entirely.
                if (value.Length == mStruct.SwitcherVInputsEnable.Length)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        mStruct.SwitcherVInputsEnable[i] = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating which video input is enabled on the output.
        /// </summary>
        /// <value>
        /// Boolean true if the video input is enabled,
        /// otherwise Boolean false.
        /// </value>
        /// <remarks>
        /// This property is not ignored by XML serializer.<br />
        /// Use <see cref="SwitcherVInputsEnableBytes"/> to bypass XML serializer to prevent losing PUV attenuation value.
        /// </remarks>
        public bool[] SwitcherVInputsEnable
        {
            get
            {
                List<bool> ret = new List<bool>();
                foreach (byte b in SwitcherVInputsEnableBytes)
                {
                    // Only byte 1 reads as enabled.
                    ret.Add(b == 1);
                }
                return ret.ToArray();
            }
            set
            {
                // The value list must hold at least as many entries as the byte array, otherwise
                // indexing throws.
                for (int i = 0; i < SwitcherVInputsEnableBytes.Length; i++)
                {
                    SwitcherVInputsEnableBytes[i] = (byte)(value[i] ? 1 : 0);
                }
            }
        }
        /// <summary>
        /// Gets or sets the default video input for no input signal detection.
        /// </summary>
        /// <value>
        /// The default video input.
        /// </value>
        public int DefaultVideoInput
        {
            get
            {
                return mStruct.DefaultVideoInput;
            }
            set
            {
                // Cast to byte without a range check.
                mStruct.DefaultVideoInput = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the fallback is enabled for video output.
        /// </summary>
        /// <value>
        ///   <c>true</c> if fallback is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool FallbackEnable
        {
            get
            {
                return mStruct.FallbackEnable == 1 ? true : false;
            }
            set
            {
                mStruct.FallbackEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a type of device which controls the output.
        /// </summary>
        /// <value>
        /// Video output control type.
        /// </value>
        public P412_Ext VideoOutputControl
        {
            get
            {
                // Any nonzero byte reads as Ext, so a stored value other than the enum's own is
                // not kept on reading.
                if (mStruct.VideoOutputControl != 0)
                    return P412_Ext.Ext;
                return P412_Ext.P412;
            }
            set
            {
                mStruct.VideoOutputControl = (byte)value;
            }
        }

        internal P412VideoOutputs(P412VideoOutputsStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412VideoOutputs"/> class.
        /// </summary>
        /// <param name="iIndex">Index of input. Must be from 0 to 11.</param>
        public P412VideoOutputs(int iIndex)
            : this(P412VideoOutputsStruct.GetDefault(iIndex))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="P412VideoOutputs"/> class.
        /// </summary>
        private P412VideoOutputs() { }

        internal P412VideoOutputsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
