/*
 * Exposes one audio input of an AudioDevice's profile through MicrophoneSettingsWrapper, so a view
 * can bind to a microphone's settings. Each property reads and writes device.Profile.AudioInputs
 * at the index given at construction, with no check of the mixer connection. Only ShowAdvanced is
 * held by this object itself.
 */
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.P306Tool.Models;
using System.Windows;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class MicrophoneSettingsSource : MicrophoneSettingsWrapper
    {
        private AudioDevice device;
        /// <summary>
        /// Index into Profile.AudioInputs fixed at construction; every property depends on it being
        /// a valid index.
        /// </summary>
        private int position;
        /// <summary>
        /// Starts hidden and is kept per instance, not in the profile, so each new source begins
        /// hidden again.
        /// </summary>
        private Visibility defaultVisibility = Visibility.Hidden;

        public MicrophoneSettingsSource(AudioDevice _device, int _position)
        {
            device = _device;
            position = _position;
        }

        /// <summary>
        /// Reads the Position stored on the input itself, which can differ from the index field;
        /// setting it does not change which input this object wraps.
        /// </summary>
        public override int Position
        {
            get { return device.Profile.AudioInputs[position].Position; }
            set { device.Profile.AudioInputs[position].Position = value; }
        }

        public override bool IsEnabled
        {
            get { return device.Profile.AudioInputs[position].IsEnabled; }
            set { device.Profile.AudioInputs[position].IsEnabled = value; }
        }

        public override AudioInputTypes InputType
        {
            get { return device.Profile.AudioInputs[position].Type; }
            set { device.Profile.AudioInputs[position].Type = value; }
        }

        /// <summary>
        /// Microphone-specific values live under MicrophoneInfo, which must be non-null for this
        /// input or these accessors throw.
        /// </summary>
        public override PickupPatterns MicPattern
        {
            get { return device.Profile.AudioInputs[position].MicrophoneInfo.PickupPattern; }
            set { device.Profile.AudioInputs[position].MicrophoneInfo.PickupPattern = value; }
        }

        public override MicActions MicAction
        {
            get { return device.Profile.AudioInputs[position].MicrophoneInfo.MicrophoneAction; }
            set { device.Profile.AudioInputs[position].MicrophoneInfo.MicrophoneAction = value; }
        }

        public override bool ShowRecordStatus
        {
            get { return device.Profile.AudioInputs[position].MicrophoneInfo.RecordIndicatorEnabled; }
            set { device.Profile.AudioInputs[position].MicrophoneInfo.RecordIndicatorEnabled = value; }
        }

        public override Visibility ShowAdvanced
        {
            get { return defaultVisibility; }
            set { defaultVisibility = value; }
        }

        public override LowPassFilterValues InputLowPassFilter
        {
            get { return device.Profile.AudioInputs[position].LowPassFilter; }
            set { device.Profile.AudioInputs[position].LowPassFilter = value; }
        }

        public override HighPassFilterValues InputHighPassFilter
        {
            get { return device.Profile.AudioInputs[position].HighPassFilter; }
            set { device.Profile.AudioInputs[position].HighPassFilter = value; }
        }
    }
}
