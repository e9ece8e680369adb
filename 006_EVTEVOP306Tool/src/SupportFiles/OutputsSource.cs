/*
 * Adapts one numbered audio output of an AudioDevice's profile to OutputSettingsWrapper, the same
 * shape HeadphoneSource provides. Reads come from device.Profile.AudioOutputs at the zero-based
 * outputNumber. Output-enable and global-mute writes apply only while a mixer is present and
 * connected, while the USB channel-mix and audio-development flags are stored on change without
 * that check. ShowAdvanced is a per-instance value that starts hidden.
 */
using EVTEVO.P306Tool.Models;
using System.Windows;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class OutputsSource : OutputSettingsWrapper
    {
        private AudioDevice device;
        /// <summary>
        /// Zero-based index into Profile.AudioOutputs, fixed at construction.
        /// </summary>
        private int outputNumber;
        private Visibility defaultVisibility = Visibility.Hidden;

        public OutputsSource(AudioDevice _device, int _outputNumber)
        {
            device = _device;
            outputNumber = _outputNumber;
        }

        public override string Position
        {
            // Shown one-based: outputNumber 0 gives "Output 1", 2 gives "Output 3".
            get { return "Output " + (outputNumber + 1).ToString(); }
            set { value = "Output " + (outputNumber + 1).ToString(); }
        }

        public override bool OutputEnabled
        {
            get { return device.Profile.AudioOutputs[outputNumber].OutputEnabled; }
            set { SetOutputEnabled(value); }
        }

        public override bool GlobalEnabled
        {
            get { return device.Profile.AudioOutputs[outputNumber].GlobalMuteEnabled; }
            set { SetGlobalEnabled(value); }
        }

        public override bool LeftEnabled
        {
            get { return device.Profile.AudioOutputs[outputNumber].USBLeftChannelMixEnabled; }
            set
            {
                // Compared first so an unchanged value is not written back to the profile.
                if (device.Profile.AudioOutputs[outputNumber].USBLeftChannelMixEnabled != value)
                { device.Profile.AudioOutputs[outputNumber].USBLeftChannelMixEnabled = value; }
            }
        }

        public override bool RightEnabled
        {
            get { return device.Profile.AudioOutputs[outputNumber].USBRightChannelMixEnabled; }
            set
            {
                if (device.Profile.AudioOutputs[outputNumber].USBRightChannelMixEnabled != value)
                { device.Profile.AudioOutputs[outputNumber].USBRightChannelMixEnabled = value; }
            }
        }

        public override bool AudioDevelopment
        {
            get { return device.Profile.AudioOutputs[outputNumber].AudioDevelopmentEnabled; }
            set
            {
                // Same change check as the channel flags; no mixer connection is required here.
                if (device.Profile.AudioOutputs[outputNumber].AudioDevelopmentEnabled != value)
                { device.Profile.AudioOutputs[outputNumber].AudioDevelopmentEnabled = value; }
            }
        }

        public override Visibility ShowAdvanced
        {
            get { return defaultVisibility; }
            set { defaultVisibility = value; }
        }

        /// <summary>
        /// Only updates the profile; with no mixer or a disconnected one the change is dropped and
        /// the getter keeps returning the earlier state.
        /// </summary>
        private void SetOutputEnabled(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
                device.Profile.AudioOutputs[outputNumber].OutputEnabled = value;
        }

        private void SetGlobalEnabled(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            { device.Profile.AudioOutputs[outputNumber].GlobalMuteEnabled = value; }
        }

        private void SetUSBChannelEnabled(int left0Right1, bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
                device.Mixer.SetUSBInputOutputEnable(outputNumber, left0Right1, value);
        }
    }
}
