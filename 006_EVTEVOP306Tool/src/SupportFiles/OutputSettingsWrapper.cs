/*
 * Abstract settings shape shared by the headphone source and the numbered output sources, letting
 * one view bind to either; Position here is a display label, not a number.
 */
using System.Windows;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Wrapper class for the Headphones and Outputs section
    /// </summary>
    public abstract class OutputSettingsWrapper
    {
        public abstract string Position { get; set; }

        public abstract bool OutputEnabled { get; set; }

        public abstract bool GlobalEnabled { get; set; }

        public abstract bool LeftEnabled { get; set; }

        public abstract bool RightEnabled { get; set; }

        public abstract bool AudioDevelopment { get; set; }

        /// <summary>
        /// Controls whether advanced settings show for this row; the headphone source keeps it
        /// collapsed.
        /// </summary>
        public abstract Visibility ShowAdvanced { get; set; }
    }
}
