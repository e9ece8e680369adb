/*
 * Converter that answers whether a calendar cell's date is in one static list of important days, a
 * list shared by every converter instance and replaced from outside.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace EVTEVO.Wpf.Controls
{
    public class ImportantDayConverter : IValueConverter
    {
        static IList<DateTime> daysList = new List<DateTime>();

        public static IList<DateTime> ImportantDayList
        {
            get { return daysList; }
            set { daysList = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool retval = false;
            try
            {
                // A null or non-DateTime value makes this cast throw, and the catch below turns
                // that into false.
                var cellDate = (DateTime)value;
        
                // Matches only equal DateTime values, time of day included, so 5 June 00:00 and 5
                // June 09:30 differ.
                if (ImportantDayList != null && ImportantDayList.Contains(cellDate))
                {
                    retval = true;
                }
            }
            catch { }
            return retval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
