using EVTEVO.Mixers.HIDMixers;
using System.Windows;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Interface for one microphone input row that the settings view binds to.
    /// </summary>
    public abstract class MicrophoneSettingsWrapper
    {
        /// <summary>
        /// Position number of the Microphone
        /// </summary>
        public abstract int Position { get; set; }

        /// <summary>
        /// State of the Microphone if it's output is enabled or not
        /// </summary>
        public abstract bool IsEnabled { get; set; }

        /// <summary>
        /// Type of Microphone Input
        /// </summary>
        public abstract AudioInputTypes InputType { get; set; }

        /// <summary>
        /// Pickup Pattern of the Microphone
        /// </summary>
        public abstract PickupPatterns MicPattern { get; set; }

        /// <summary>
        /// Status of Siren or Mute opearation of the Microphone
        /// </summary>
        public abstract MicActions MicAction { get; set; }

        /// <summary>
        /// State of the Red Dot Record Indicator
        /// </summary>
        public abstract bool ShowRecordStatus { get; set; }

        /// <summary>
        /// Visibility of the row's advanced settings section.
        /// </summary>
        public abstract Visibility ShowAdvanced { get; set; }

        /// <summary>
        /// Low-pass filter setting for this input.
        /// </summary>
        public abstract LowPassFilterValues InputLowPassFilter { get; set; }

        /// <summary>
        /// High-pass filter setting for this input.
        /// </summary>
        public abstract HighPassFilterValues InputHighPassFilter { get; set; }
    }
}
