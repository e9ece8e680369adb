/*
 * Adapts the headphone output in an AudioDevice's profile to the OutputSettingsWrapper shape, so
 * the same view code can show headphones alongside numbered outputs. Reads come straight from
 * device.Profile.HeadphoneOutput. Output-enable and global-mute writes go through only while the
 * device has a mixer that reports it is connected, while channel-mix writes are stored without
 * that check. Advanced options and audio development are fixed off for headphones.
 */
using EVTEVO.P306Tool.Models;
using System.Windows;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class HeadphoneSource : OutputSettingsWrapper
    {
        /// <summary>
        /// Every property reads and writes this device's profile directly, so changes made
        /// elsewhere show up on the next read.
        /// </summary>
        private AudioDevice device;

        public HeadphoneSource(AudioDevice _device)
        {
            device = _device;
        }

        public override string Position
        {
            // Fixed label; the getter returns this text whatever is assigned.
            get { return "Headphones"; }
            set { value = "Headphones"; }
        }

        public override bool OutputEnabled
        {
            get { return device.Profile.HeadphoneOutput.OutputEnabled; }
            set { SetOutputEnabled(value); }
        }

        public override bool GlobalEnabled
        {
            get { return device.Profile.HeadphoneOutput.GlobalMuteEnabled; }
            set { SetGlobalEnabled(value); }
        }

        public override bool LeftEnabled
        {
            get { return device.Profile.HeadphoneOutput.USBLeftChannelMixEnabled; }
            set
            {
                // Writes only when the value actually changes, so assigning the current value
                // leaves the profile untouched.
                if (device.Profile.HeadphoneOutput.USBLeftChannelMixEnabled != value)
                    device.Profile.HeadphoneOutput.USBLeftChannelMixEnabled = value;
            }
        }

        public override bool RightEnabled
        {
            get { return device.Profile.HeadphoneOutput.USBRightChannelMixEnabled; }
            set
            {
                if (device.Profile.HeadphoneOutput.USBRightChannelMixEnabled != value)
                { device.Profile.HeadphoneOutput.USBRightChannelMixEnabled = value; }
            }
        }

        public override bool AudioDevelopment
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Always collapsed, so headphone rows never offer advanced settings; assignments are
        /// ignored.
        /// </summary>
        public override Visibility ShowAdvanced
        {
            get { return Visibility.Collapsed; }
            set { }
        }

        /// <summary>
        /// With no mixer or a disconnected one the request is dropped silently, and the getter
        /// keeps returning the earlier state.
        /// </summary>
        private void SetOutputEnabled(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
                device.Profile.HeadphoneOutput.OutputEnabled = value;
        }

        private void SetGlobalEnabled(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            { device.Profile.HeadphoneOutput.GlobalMuteEnabled = value; }
        }

        private void SetUSBChannelEnabled(int left0Right1, bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
                device.Mixer.SetUSBInputHeadphonesEnable(left0Right1, value);
        }
    }
}
