using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 audio output configuration.
    /// </summary>
    [Serializable]
    public class P412AudioOutputs
    {
        /// <summary>
        /// The struct is the only state; GetStruct hands it back for saving, so every setter must
        /// write into it.
        /// </summary>
        private P412AudioOutputsStruct mStruct;

        /// <summary>
        /// Gets or sets the name of audio output.
        /// </summary>
        /// <value>
        /// Name of audio output.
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
        /// Gets or sets a value indicating which audio input is enabled on the audio outputs.
        /// </summary>
        /// <value>
        /// Boolean true if audio input is enabled,
        /// otherwise Boolean false.
        /// </value>
        public bool[] AudioInputEnables
        {
            get
            {
                // The bool count follows the byte array length, not a fixed 13.
                return PUV.ConvertByteToBool(mStruct.AudioInputEnables);
            }
            set
            {
                // An empty array gets 13 slots before conversion so the write has a target; a null
                // array is not handled here.
                if (mStruct.AudioInputEnables.Length == 0)
                    mStruct.AudioInputEnables = new byte[13];
                PUV.ConvertBoolToByte(value, mStruct.AudioInputEnables);
            }
        }
        /// <summary>
        /// Gets the raw audio input attenuation list.
        /// </summary>
        /// <value>
        /// Raw audio input attenuation values.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="AudioInputAttenuations"/> to set attenuation for specific input using an overloaded method.
        /// </remarks>
        [XmlIgnore]
        public List<int> AudioInputAttenuationsRaw
        {
            get
            {
                List<int> list = new List<int>();
                // Returns the stored byte magnitudes unchanged, e.g. 12 for an input shown as -12
                // dB.
                foreach (byte by in mStruct.AudioInputAttenuations)
                {
                    list.Add((int)by);
                }
                return list;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio input attenuation list.
        /// </summary>
        /// <value>
        /// Audio input attenuation value in dB unit.
        /// </value>
        /// <remarks>
        /// This property is not ignored by XML serializer.<br />
        /// Use <see cref="AudioInputAttenuationsRaw"/> to bypass XML serializer to prevent losing PUV attenuation value.
        /// </remarks>
        public int[] AudioInputAttenuations
        {
            get
            {
                // Always returns 13 entries; if the struct holds fewer bytes the rest stay 0, and
                // more than 13 bytes would overflow the result.
                int[] ret = new int[13];
                for (int i = 0; i < mStruct.AudioInputAttenuations.Length; i++)
                {
                    // Bytes hold the attenuation as a positive magnitude, so byte 12 reads as -12
                    // dB.
                    ret[i] = (-1) * mStruct.AudioInputAttenuations[i];
                }
                return ret;
            }
            set
            {
                if (mStruct.AudioInputAttenuations.Length == 0)
                    mStruct.AudioInputAttenuations = new byte[13];
                // Copies only as many entries as both arrays hold; each entry goes through the
                // range check, so out-of-range ones keep their old value.
                for (int i = 0; (i < mStruct.AudioInputAttenuations.Length) && (i < value.Length); i++)
                {
                    SetAudioOutputInputAttenuation(i, value[i]);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio output attenuation.
        /// </summary>
        /// <value>
        /// Audio output attenuation value in dB unit.
        /// </value>
        public int OutputAttenuation
        {
            get
            {
                // Stored as a positive magnitude; byte 25 reads as -25 dB.
                return 0 - mStruct.OutputAttenuation;
            }
            set
            {
                // Only -60 to 0 dB is accepted; -25 is stored as byte 25, anything else is
                // ignored.
                if ((-60 <= value) && (value <= 0))
                    mStruct.OutputAttenuation = (byte)(0 - value);
            }
        }
        /// <summary>
        /// Gets the raw output attenuation value.
        /// </summary>
        /// <value>
        /// The raw output attenuation value.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="OutputAttenuation"/> to set/get real value.
        /// </remarks>
        [XmlIgnore]
        public int RawOutputAttenuation
        {
            get
            {
                return mStruct.OutputAttenuation;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the last microphone is on.
        /// </summary>
        /// <value>
        ///   <c>true</c> if microphone is on; otherwise, <c>false</c>.
        /// </value>
        public bool LastMicrophoneOn
        {
            get
            {
                // Only byte 1 counts as true; any other stored value reads as false.
                return mStruct.LastMicrophoneOn == 1 ? true : false;
            }
            set
            {
                mStruct.LastMicrophoneOn = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the P412 conference input is forced. 
        /// </summary>
        /// <value>
        ///   <c>true</c> if P412 conference input is forced; otherwise, <c>false</c>.
        /// </value>
        public bool ConferenceInputForced
        {
            get
            {
                // The public name differs from the struct field it reads; both refer to the same
                // byte.
                return mStruct.SkypeInputForced == 1 ? true : false;
            }
            set
            {
                mStruct.SkypeInputForced = value ? (byte)1 : (byte)0;
            }
        }
        public bool GlobalMuteEnable
        {
            get
            {
                return mStruct.GlobalMuteEnable == 1 ? true : false;
            }
            set
            {
                mStruct.GlobalMuteEnable = value ? (byte)1 : (byte)0;
            }
        }
        public bool USBChannelLMixEnable
        {
            get
            {
                return mStruct.USBChannelLMixEnable == 1 ? true : false;
            }
            set
            {
                mStruct.USBChannelLMixEnable = value ? (byte)1 : (byte)0;
            }
        }
        public bool USBChannelRMixEnable
        {
            get
            {
                return mStruct.USBChannelRMixEnable == 1 ? true : false;
            }
            set
            {
                mStruct.USBChannelRMixEnable = value ? (byte)1 : (byte)0;
            }
        }

        public bool EnableAudioDevelopment
        {
            get
            {
                return mStruct.EnableAudioDevelopment == 1 ? true : false;
            }
            set
            {
                mStruct.EnableAudioDevelopment = value ? (byte)1 : (byte)0;
            }
        }

        public bool NoiseOnMuteEnable
        {
            get
            {
                return mStruct.NoiseOnMuteEnable == 1 ? true : false;
            }
            set
            {
                mStruct.NoiseOnMuteEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the noise attenuation.
        /// </summary>
        /// <value>
        /// Noise attenuation value in dB unit.
        /// </value>
        public int NoiseAttenuation
        {
            get
            {
                return -mStruct.NoiseAttenuation;
            }
            set
            {
                // Only -40 to 0 dB is accepted; Math.Abs turns -15 into byte 15.
                if ((-40 <= value) && (value <= 0))
                    mStruct.NoiseAttenuation = (byte)Math.Abs(value);
            }
        }
        /// <summary>
        /// Gets the raw noise attenuation value.
        /// </summary>
        /// <value>
        /// The raw noise attenuation value.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="NoiseAttenuation"/> to set/get real value.
        /// </remarks>
        [XmlIgnore]
        public int RawNoiseAttenuation
        {
            get
            {
                return mStruct.NoiseAttenuation;
            }
        }

        internal P412AudioOutputs(P412AudioOutputsStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412AudioOutputs"/> class.
        /// </summary>
        /// <param name="iIndex">Index of output. Must be from 0 to 3.</param>
        public P412AudioOutputs(int iIndex)
            : this(P412AudioOutputsStruct.GetDefault(iIndex))
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412AudioOutputs"/> class.
        /// </summary>
        private P412AudioOutputs() : this (P412AudioOutputsStruct.GetDefault(0)) { }

        internal P412AudioOutputsStruct GetStruct()
        {
            return mStruct;
        }

        /// <summary>
        /// Sets a value indicating whether the audio input is enabled on the audio outputs.
        /// </summary>
        /// <param name="input">Index of input. Must be from 0 to 12</param>
        /// <param name="enable">Boolean true if audio input is enabled,
        /// otherwise Boolean false.</param>
        public void SetAudioOutputInputEnable(int input, bool enable)
        {
            // No range check: an index outside the array throws, and the array is not created here
            // if empty.
            mStruct.AudioInputEnables[input] = (byte)(enable ? 1 : 0);
        }
        /// <summary>
        /// Sets the audio input attenuation.
        /// </summary>
        /// <param name="input">Index of input. Must be from 0 to 12</param>
        /// <param name="attenuation">Audio input attenuation value in dB unit.</param>
        public void SetAudioOutputInputAttenuation(int input, int attenuation)
        {
            // Out-of-range attenuation is ignored; the index is not checked.
            if ((-40 <= attenuation) && (attenuation <= 0))
                mStruct.AudioInputAttenuations[input] = (byte)Math.Abs(attenuation);
        }
    }
}
