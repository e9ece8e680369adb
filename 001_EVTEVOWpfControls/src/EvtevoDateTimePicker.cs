using System;
using Xceed.Wpf.Toolkit;

namespace EVTEVO.Wpf.Controls
{
    public class EvtevoDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// When only the date part changes and the new value arrives at midnight, the previous time
        /// of day is kept. Milliseconds are dropped in that case.
        /// </summary>
        protected override void OnValueChanged(DateTime? oldValue, DateTime? newValue)
        {
            // Check for new value as date with empty time string
            // And use old value time portion (which was set in the calendar entry window)
            if ((oldValue != null) && (newValue != null) && (newValue.Value.Date != oldValue.Value.Date))
            {
                // A real choice of exactly 00:00:00 on a new date is indistinguishable here and
                // also gets the old time.
                if (newValue.Value.TimeOfDay == TimeSpan.Zero)
                {
                    newValue = new DateTime(newValue.Value.Year, newValue.Value.Month, newValue.Value.Day,
                        oldValue.Value.Hour, oldValue.Value.Minute, oldValue.Value.Second);
                }
            }

            base.OnValueChanged(oldValue, newValue);
        }
    }
}
