// Stand-in for the Xceed.Wpf.Toolkit package, which is not served. It holds only the members the
// project calls: a DateTimePicker with a Value and its change hook, and a MessageBox that hands on
// to WPF's.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A date and time entry; the template the package would give is left to the caller.
    /// </summary>
    public class DateTimePicker : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimePicker)d).OnValueChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
        }

        /// <summary>
        /// Called when Value changes; an override may change the new value by passing its own on
        /// to this base method, which stores it.
        /// </summary>
        protected virtual void OnValueChanged(DateTime? oldValue, DateTime? newValue)
        {
            if (Value != newValue)
                Value = newValue;
        }
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }
    }
}
