/*
 * Turns one editable P306 input into two device structures, its input settings and its microphone
 * settings, each started from its own defaults.
 */
using EVTEVO.Mixers.HIDMixers;
using System;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// Editable settings of one audio input and its microphone; AudioInputSettings and
    /// MicrophoneSettings hold them as the device does.
    /// </summary>
    [Serializable]
    public class AudioInput
    {
        public AudioInput()
        {
            MicrophoneInfo = new Microphone();
        }

        /// <summary>
        /// 1-based input number.
        /// </summary>
        public int Position { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsMuted { get; set; }
        public int Gain { get; set; }
        public AudioInputTypes Type { get; set; }
        public DefaultColors Color { get; set; }
        public HighPassFilterValues HighPassFilter { get; set; }
        public LowPassFilterValues LowPassFilter { get; set; }
        public Microphone MicrophoneInfo { get; set; }

        /// <summary>
        /// Fields with no counterpart here keep the values from
        /// AudioInputSettings.GetDefaultObject. IsMuted and Position are not written; the caller
        /// chooses which slot receives the result.
        /// </summary>
        public void ConvertToDataStructures(out AudioInputSettings inputSettings, out MicrophoneSettings micSettings)
        {
            inputSettings = AudioInputSettings.GetDefaultObject();
            inputSettings.Enable = (byte)(IsEnabled ? 0x01 : 0x00);
            // Gain is cast to byte, so values outside 0 to 255 wrap; for example, 256 becomes 0.
            inputSettings.Gain = (byte)Gain;
            inputSettings.AudioInputType = Type;
            inputSettings.DefaultColor = Color;
            inputSettings.HPF = HighPassFilter;
            inputSettings.LPF = LowPassFilter;
            // The constructor sets MicrophoneInfo; if it is replaced by null, this line throws.
            micSettings = MicrophoneInfo.ConvertToDataStructure();
        }
    }
}
