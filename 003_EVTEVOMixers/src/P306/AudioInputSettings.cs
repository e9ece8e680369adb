/*
 * Describes one audio input as eight fields in packed sequential marshalling order, with a default
 * factory and a conversion to the AudioInput class. ConvertToClass copies gain, type, color and
 * both filters and drops the two reserved bytes.
 */
using EVTEVO.Mixers.HIDMixers;
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Mixers.P306
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct AudioInputSettings
    {
        /// <summary>
        /// ConvertToClass treats any nonzero value as enabled, not just 0x01.
        /// </summary>
        public byte Enable;
        public byte Gain;
        public AudioInputTypes AudioInputType;
        public DefaultColors DefaultColor;
        public HighPassFilterValues HPF;
        public LowPassFilterValues LPF;
        public byte Reserved1;
        public byte Reserved2;

        public static AudioInputSettings GetDefaultObject()
        {
            // DefaultColor Zero here is overridden per input by
            // P306DataStructure.GetDefaultProfile, which sets it to that input's index.
            return new AudioInputSettings
            {
                Enable = 0x01,
                Gain = 0x28,
                AudioInputType = AudioInputTypes.EVTEVOMic,
                DefaultColor = DefaultColors.Zero,
                HPF = HighPassFilterValues.HighPass_200hz,
                LPF = LowPassFilterValues.LowPass_16Khz,
                Reserved1 = 0x00,
                Reserved2 = 0x00
            };
        }

        public AudioInput ConvertToClass()
        {
            return new AudioInput()
                {
                    IsEnabled = ((this.Enable == 0x00) ? false : true),
                    Gain = this.Gain,
                    Type = this.AudioInputType,
                    Color = this.DefaultColor,
                    LowPassFilter = this.LPF,
                    HighPassFilter = this.HPF
                };
        }
    }
}
