/*
 * Holds one audio output's settings, including two per-input arrays that are marshalled inline as
 * fixed six-element blocks. GetDefaultObject fills every field and allocates both arrays, and
 * ConvertToClass builds an AudioOutput whose flags are true only for a byte of exactly 0x01 and
 * whose mix-minus list gets one entry per input.
 */
using EVTEVO.Mixers.HIDMixers;
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// This struct is for the audio outputs. 
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct AudioOutputsSettings
    {
        public byte OutputEnable;
        /// <summary>
        /// Paired by index with AudioInputEnables in ConvertToClass.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6,
            ArraySubType = UnmanagedType.I1)]
        public byte[] AudioInputAttenuations;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6,
            ArraySubType = UnmanagedType.I1)]
        public byte[] AudioInputEnables;
        public byte OutputAttenuation;
        public byte LastMicrophoneOn;
        public byte GlobalMuteEnable;
        public byte USBChannelLMixEnable;
        public byte USBChannelRMixEnable;
        public byte EnableAudioDevelopment;
        public byte Reserved1;
        public byte Reserved2;

        public static AudioOutputsSettings GetDefaultObject()
        {
            // A new struct leaves both array fields null; they are allocated below, and without
            // that ConvertToClass would throw on AudioInputEnables.Length.
            AudioOutputsSettings outputArray = new AudioOutputsSettings();
            outputArray.OutputEnable = 0x01;
            outputArray.OutputAttenuation = 0x03;
            outputArray.LastMicrophoneOn = 0x00;
            outputArray.GlobalMuteEnable = 0x01;
            outputArray.USBChannelLMixEnable = 0x01;
            outputArray.USBChannelRMixEnable = 0x01;
            // P306DataStructure.GetDefaultProfile overwrites this with 1 for its first two
            // outputs.
            outputArray.EnableAudioDevelopment = 0x00;
            outputArray.Reserved1 = 0x00;
            outputArray.Reserved2 = 0x00;

            //For each one of these arrays, populate it with the default values.
            outputArray.AudioInputAttenuations = new byte[6];
            outputArray.AudioInputEnables = new byte[6];
            for (int j = 0; j < 6; j++)
            {
                outputArray.AudioInputAttenuations[j] = 0x00;
                outputArray.AudioInputEnables[j] = 0x01;
            }
            return outputArray;
        }

         public AudioOutput ConvertToClass()
         {
             AudioOutput output = new AudioOutput();
             // A value such as 0x02 reads as disabled, since only 0x01 maps to true.
             output.OutputEnabled = this.OutputEnable == 0x01 ? true : false;
             // Stored as a positive byte and negated here: the default 0x03 becomes -3.
             output.OutputAttenuation = 0 - this.OutputAttenuation;
             output.LastMicrophoneOn = this.LastMicrophoneOn == 0x01 ? true : false;
             output.GlobalMuteEnabled = this.GlobalMuteEnable == 0x01 ? true : false;
             output.USBLeftChannelMixEnabled = this.USBChannelLMixEnable == 0x01 ? true : false;
             output.USBRightChannelMixEnabled = this.USBChannelRMixEnable == 0x01 ? true : false;
             output.AudioDevelopmentEnabled = this.EnableAudioDevelopment == 0x01 ? true : false;

             // Bounded by AudioInputEnables but also indexes AudioInputAttenuations, so that array
             // must be at least as long; the defaults give six of each.
             for (int i = 0; i < AudioInputEnables.Length; i++)
             {
                 AudioOutputAttenuation att = new AudioOutputAttenuation();
                 att.IsEnabled = this.AudioInputEnables[i] == 0x01 ? true : false;
                 // Copied without negation, unlike OutputAttenuation above.
                 att.Attenuation = this.AudioInputAttenuations[i];
                 output.MixMinusAttenuations.Add(att);
             }

             return output;
         }
	}
}
