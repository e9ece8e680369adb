/*
 * Turns one editable P306 output into AudioOutputsSettings. It starts from the default object and
 * overwrites each switch, the attenuation and the per-input mix entries.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// Editable settings of one audio output, with its mix of the six inputs. The attenuation is
    /// negative here and stored as its magnitude in AudioOutputsSettings.
    /// </summary>
    [Serializable]
    public class AudioOutput
    {
        public AudioOutput()
        {
            MixMinusAttenuations = new List<AudioOutputAttenuation>();
        }

        public bool OutputEnabled { get; set; }
        public int OutputAttenuation { get; set; }
        public bool LastMicrophoneOn { get; set; }
        public bool GlobalMuteEnabled { get; set; }
        public bool USBLeftChannelMixEnabled { get; set; }
        public bool USBRightChannelMixEnabled { get; set; }
        public bool AudioDevelopmentEnabled { get; set; }
        public List<AudioOutputAttenuation> MixMinusAttenuations { get; set; }

        public AudioOutputsSettings ConvertToDataStructure()
        {
            AudioOutputsSettings settings = AudioOutputsSettings.GetDefaultObject();
            settings.OutputEnable = (byte)(OutputEnabled ? 0x01 : 0x00);
            // Math.Abs turns both -12 and 12 into 12, so the sign makes no difference to the
            // device byte. A value of int.MinValue makes Math.Abs throw OverflowException.
            settings.OutputAttenuation = (byte)Math.Abs(OutputAttenuation);
            settings.LastMicrophoneOn = (byte)(LastMicrophoneOn ? 0x01 : 0x00);
            settings.GlobalMuteEnable = (byte)(GlobalMuteEnabled ? 0x01 : 0x00);
            settings.USBChannelLMixEnable = (byte)(USBLeftChannelMixEnabled ? 0x01 : 0x00);
            settings.USBChannelRMixEnable = (byte)(USBRightChannelMixEnabled ? 0x01 : 0x00);
            settings.EnableAudioDevelopment = (byte)(AudioDevelopmentEnabled ? 0x01 : 0x00);
            // The loop stops at whichever is shorter, the list or the device array. Extra entries
            // are dropped, slots past the end of the list keep their defaults, and entry i always
            // goes to slot i.
            for (int i = 0; i < MixMinusAttenuations.Count && i < settings.AudioInputEnables.Length; i++)
            {
                // The out arguments write straight into both arrays of settings, so the enable
                // flag and the attenuation for an input share the same index.
                MixMinusAttenuations[i].GetConvertData(out settings.AudioInputEnables[i], out settings.AudioInputAttenuations[i]);
            }
            return settings;
        }
    }
}
