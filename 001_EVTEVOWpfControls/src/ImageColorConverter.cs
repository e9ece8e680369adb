/*
 * One-way converter that passes a solid brush through unchanged and substitutes a new brush of a
 * fixed fallback color when there is no solid brush or its color equals Colors.Transparent.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EVTEVO.Wpf.Controls
{
    public class ImageColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;

            // The match is on the exact Colors.Transparent value, so another zero-alpha color
            // passes through; any non-SolidColorBrush input also takes the fallback branch.
            if (brush == null || brush.Color == Colors.Transparent)
            {
                var color = "";
                if (string.IsNullOrEmpty(color))
                {
                    color = "#4C4C4C"; 
                }
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
