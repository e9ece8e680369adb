/*
 * Holds nine single-byte advanced settings in packed sequential order, so each field's position
 * fixes its byte offset when marshalled. GetDefaultObject supplies a fixed preset, and
 * ConvertToClass maps the raw bytes onto an Advanced object, rescaling three of them.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// This struct handles the advanced settings.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct AdvancedSettings
    {
        /// <summary>
        /// Raw value; ConvertToClass multiplies it by 10.
        /// </summary>
        public byte AudioReleaseTime;
        public byte IndicatorReleaseTime;
        public byte AudioReleaseSpeed;
        public byte PAInactiveGainLow;
        public byte PAInactiveGainHigh;
        /// <summary>
        /// Stored offset by 50: ConvertToClass subtracts 50, so the default 0x0F (15) becomes -35.
        /// </summary>
        public byte NoiseFloor;
        public byte CommonModeRejection;
        public byte MicrophoneActivationLevel;
        public byte Reserved1;

        public static AdvancedSettings GetDefaultObject()
        {
            return new AdvancedSettings
            {
                AudioReleaseTime = 0x14,
                IndicatorReleaseTime = 0x50,
                AudioReleaseSpeed = 0x02,
                PAInactiveGainLow = 0x0E,
                PAInactiveGainHigh = 0x11,
                NoiseFloor = 0x0F,
                CommonModeRejection = 0x03,
                MicrophoneActivationLevel = 0x19,
                Reserved1 = 0x00
            };
        }

        /// <summary>
        /// Copies most bytes as they are, but the default AudioReleaseTime 0x14 (20) becomes 200
        /// and MicrophoneActivationLevel 0x19 (25) becomes -25. Reserved1 is dropped.
        /// </summary>
        public Advanced ConvertToClass()
        {
            return new Advanced()
            {
                AudioReleaseTime = (this.AudioReleaseTime * 10),
                IndicatorReleaseTime = this.IndicatorReleaseTime,
                AudioReleaseSpeed = this.AudioReleaseSpeed,
                PAInactiveGainLow = this.PAInactiveGainLow,
                PAInactiveGainHigh = this.PAInactiveGainHigh,
                NoiseFloor = this.NoiseFloor - 50,
                CommonModeRejection = this.CommonModeRejection,
                MicrophoneActivationLevel = this.MicrophoneActivationLevel - 50
            };
        }
    }
}
