/*
 * Text box that only stores a Watermark string as a dependency property, null by default; nothing
 * in this class draws it, so showing it is up to a style or template.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTEVO.Wpf.Controls
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark",
            typeof(string), typeof(WatermarkTextBox));

        public string Watermark
        {
            set { SetValue(WatermarkProperty, value); }
            get { return (string)GetValue(WatermarkProperty); }
        }
    }
}
