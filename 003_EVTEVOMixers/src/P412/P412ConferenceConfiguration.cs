using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 conference configuration.
    /// </summary>
    [Serializable]
    public class P412ConferenceConfiguration
    {
        /// <summary>
        /// Byte arrays in the struct are created lazily by the byte properties when null or empty.
        /// </summary>
        private P412ConferenceConfigurationStruct _mStruct;

        /// <summary>
        /// Gets or sets a value indicating whether the conference is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if conference is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool ConferenceEnable
        {
            get
            {
                // Reads the struct field for the conference enable flag; only byte 1 means
                // enabled.
                return _mStruct.SkypeEnable == 1 ? true : false;
            }
            set
            {
                _mStruct.SkypeEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets the conference name.
        /// </summary>
        /// <value>
        /// The conference name.
        /// </value>
        public string ConferenceName
        {
            get
            {
                return P412Profile.GetNameString(_mStruct.Name);
            }
            set
            {
                _mStruct.Name = P412Profile.GetNameBytes(value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio input attenuation list.
        /// </summary>
        /// <value>
        /// Audio input attenuation value in dB unit.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="InputAttenuations"/> to set attenuation for specific input using an overloaded method.
        /// </remarks>
        [XmlIgnore]
        public byte[] InputAttenuationsBytes
        {
            get
            {
                // The getter repairs a null or empty array to 13 bytes, so callers always get a
                // writable array backed by the struct.
                if ((_mStruct.InputAttenuations == null) || (_mStruct.InputAttenuations.Length == 0))
                    _mStruct.InputAttenuations = new byte[13];
                // Returns the struct's own array, so writes into the result change the
                // configuration directly.
                return _mStruct.InputAttenuations;
            }
            set
            {
                if ((_mStruct.InputAttenuations == null) || (_mStruct.InputAttenuations.Length == 0))
                    _mStruct.InputAttenuations = new byte[13];
                // A value of a different length is ignored entirely rather than copied partly.
                if (value.Length == _mStruct.InputAttenuations.Length)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        _mStruct.InputAttenuations[i] = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Gets the audio input attenuation list.
        /// </summary>
        /// <value>
        /// The audio input attenuation list.
        /// </value>
        /// <remarks>
        /// This property is not ignored by XML serializer.<br />
        /// Use <see cref="InputAttenuationsBytes"/> to bypass XML serializer to prevent losing PUV attenuation value.
        /// </remarks>
        public int[] InputAttenuations
        {
            get
            {
                // The result has 12 entries while the byte array is created with 13, so only the
                // first 12 bytes are read.
                int[] ret = new int[12];
                for (int i = 0; i < ret.Length && i < InputAttenuationsBytes.Length; i++)
                {
                    ret[i] = (-1) * InputAttenuationsBytes[i];
                }
                return ret;
            }
            set
            {
                for (int i = 0; i < InputAttenuationsBytes.Length; i++)
                {
                    // Missing entries in a short value are written as 0 dB, clearing those inputs'
                    // attenuation.
                    SetConferenceAudioInputAttenuation(i, (i < value.Length) ? value[i] : 0);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating which audio input is enabled on the conference.
        /// </summary>
        /// <value>
        /// Boolean true if audio input is enabled,
        /// otherwise Boolean false.
        /// </value>
        /// <remarks>
        /// This property is ignored by XML serializer.<br />
        /// Use <see cref="InputEnables"/> to enable input using an overloaded method.
        /// </remarks>
        [XmlIgnore]
        public byte[] InputEnablesBytes
        {
            get
            {
                if ((_mStruct.InputEnables == null) || (_mStruct.InputEnables.Length == 0))
                    _mStruct.InputEnables = new byte[13];
                return _mStruct.InputEnables;
            }
            set
            {
                if ((_mStruct.InputEnables == null) || (_mStruct.InputEnables.Length == 0))
                    _mStruct.InputEnables = new byte[13];
                if (value.Length == _mStruct.InputEnables.Length)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        _mStruct.InputEnables[i] = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating which audio input is enabled on the conference.
        /// </summary>
        /// <value>
        /// Boolean true if audio input is enabled,
        /// otherwise Boolean false.
        /// </value>
        /// <remarks>
        /// This property is not ignored by XML serializer.<br />
        /// Use <see cref="InputEnablesBytes"/> to bypass XML serializer to prevent losing PUV attenuation value.
        /// </remarks>
        [XmlArrayItem("unsignedByte")]
        public byte[] InputEnables
        {
            get
            {
                List<byte> list = new List<byte>();
                // Copies into a new array, so changing the returned array does not change the
                // struct. An array, unlike a list, reaches the setter when the XML serializer reads
                // it; the item name keeps the XML a list of bytes gave.
                foreach (byte by in InputEnablesBytes)
                {
                    list.Add(by);
                }
                return list.ToArray();
            }
            set
            {
                // The value must hold at least as many entries as the byte array, otherwise
                // indexing throws.
                for (int i = 0; i < InputEnablesBytes.Length; i++)
                {
                    InputEnablesBytes[i] = value[i];
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the audio input gain.
        /// </summary>
        /// <value>
        /// Audio input gain value in dB unit.
        /// </value>
        public int InputGain
        {
            get
            {
                // Stored with an offset of 40: byte 40 is 0 dB, byte 60 is +20 dB, byte 0 is -40
                // dB.
                return _mStruct.InputGain - 40;
            }
            set
            {
                // Only -40 to +20 dB is accepted; -10 is stored as byte 30.
                if ((-40 <= value) && (value <= 20))
                    _mStruct.InputGain = (byte)(value + 40);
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
        /// Use <see cref="InputGain"/> to set/get real value.
        /// </remarks>
        [XmlIgnore]
        public int RawInputGain
        {
            get
            {
                return _mStruct.InputGain;
            }
        }
        /// <summary>
        /// Gets or sets the audio output attenuation.
        /// </summary>
        /// <value>
        /// Audio output attenuation value in dB unit.
        /// </value>
        public int OutputAttenuation
        {
            get
            {
                // Same offset of 40 as the input gain, so this value can be positive up to +20.
                return _mStruct.OutAttenuation - 40;
            }
            set
            {
                if ((-40 <= value) && (value <= 20))
                    _mStruct.OutAttenuation = (byte)(value + 40);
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
                return _mStruct.OutAttenuation;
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
                return _mStruct.LastMicrophoneOn == 1 ? true : false;
            }
            set
            {
                _mStruct.LastMicrophoneOn = value ? (byte)1 : (byte)0;
            }
        }

        public bool EnableAudioDevelopment
        {
            get
            {
                return _mStruct.EnableAudioDevelopment == 1 ? true : false;
            }
            set
            {
                _mStruct.EnableAudioDevelopment = value ? (byte)1 : (byte)0;
            }
        }

        public bool USBChannelLMixEnable
        {
            get
            {
                return _mStruct.USBChannelLMixEnable == 1 ? true : false;
            }
            set
            {
                _mStruct.USBChannelLMixEnable = value ? (byte)1 : (byte)0;
            }
        }
        public bool USBChannelRMixEnable
        {
            get
            {
                return _mStruct.USBChannelRMixEnable == 1 ? true : false;
            }
            set
            {
                _mStruct.USBChannelRMixEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the conference echo cancellation is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if conference echo cancellation is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool EchoCancellationEnable
        {
            get
            {
                return _mStruct.EchoCancellationEnable == 1 ? true : false;
            }
            set
            {
                _mStruct.EchoCancellationEnable = value ? (byte)1 : (byte)0;
            }
        }

        public bool GlobalMuteEnable
        {
            get
            {
                return _mStruct.GlobalMuteEnable == 1 ? true : false;
            }
            set
            {
                _mStruct.GlobalMuteEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the video input assignment for conference camera.
        /// </summary>
        /// <value>
        /// Video input number from 0 to 11.
        /// </value>
        public int VideoInputAssignment
        {
            get
            {
                return _mStruct.VideoInputAssignment;
            }
            set
            {
                // Only inputs 0 to 11 are accepted; other values are ignored.
                if ((0 <= value) && (value <= 11))
                    _mStruct.VideoInputAssignment = (byte)value;
            }
        }

        internal P412ConferenceConfiguration(P412ConferenceConfigurationStruct theStruct)
        {
            _mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412ConferenceConfiguration"/> class.
        /// </summary>
        public P412ConferenceConfiguration()
            : this(P412ConferenceConfigurationStruct.GetDefault())
        {
        }

        internal P412ConferenceConfigurationStruct GetStruct()
        {
            return _mStruct;
        }
        /// <summary>
        /// Sets the audio input attenuation.
        /// </summary>
        /// <param name="input">Index of input. Must be from 0 to 11.</param>
        /// <param name="attenuation">Audio input attenuation value in dB unit.</param>
        public void SetConferenceAudioInputAttenuation(int input, int attenuation)
        {
            // Goes through the byte property, so the array is created if empty; the index itself
            // is not checked.
            if ((-40 <= attenuation) && (attenuation <= 0))
                InputAttenuationsBytes[input] = (byte)Math.Abs(attenuation);
        }
    }
}
