using System;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// Editable advanced settings, in the units the tools show: the audio release time in
    /// milliseconds (ten times the device byte), and the noise floor and activation level 50
    /// below their device bytes.
    /// </summary>
    [Serializable]
    public class Advanced
    {
        public int AudioReleaseTime { get; set; }
        public int IndicatorReleaseTime { get; set; }
        public int AudioReleaseSpeed { get; set; }
        public int PAInactiveGainLow { get; set; }
        public int PAInactiveGainHigh { get; set; }
        public int NoiseFloor { get; set; }
        public int CommonModeRejection { get; set; }
        public int MicrophoneActivationLevel { get; set; }

        public AdvancedSettings ConvertToDataStructure()
        {
            AdvancedSettings settings = AdvancedSettings.GetDefaultObject();
            settings.AudioReleaseTime = (byte)(AudioReleaseTime / 10);
            settings.IndicatorReleaseTime = (byte)IndicatorReleaseTime;
            settings.AudioReleaseSpeed = (byte)AudioReleaseSpeed;
            settings.PAInactiveGainLow = (byte)PAInactiveGainLow;
            settings.PAInactiveGainHigh = (byte)PAInactiveGainHigh;
            settings.NoiseFloor = (byte)(NoiseFloor + 50);
            settings.CommonModeRejection = (byte)CommonModeRejection;
            settings.MicrophoneActivationLevel = (byte)(MicrophoneActivationLevel + 50);
            return settings;
        }
    }
}
