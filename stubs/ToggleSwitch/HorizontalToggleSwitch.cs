// Stand-in for the ToggleSwitch control library, which is not served. It holds the one control
// the P306 tool uses: a switch with a bool IsChecked that binds two-way, flips on a click, and
// raises Checked and Unchecked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ToggleSwitch
{
    public class HorizontalToggleSwitch : ContentControl
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(HorizontalToggleSwitch),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCheckedChanged));

        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HorizontalToggleSwitch));
        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent("Unchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HorizontalToggleSwitch));

        public HorizontalToggleSwitch()
        {
            Content = "Off";
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public event RoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        public event RoutedEventHandler Unchecked
        {
            add { AddHandler(UncheckedEvent, value); }
            remove { RemoveHandler(UncheckedEvent, value); }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsEnabled)
                IsChecked = !IsChecked;
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HorizontalToggleSwitch toggle = (HorizontalToggleSwitch)d;
            bool isChecked = (bool)e.NewValue;
            toggle.Content = isChecked ? "On" : "Off";
            toggle.RaiseEvent(new RoutedEventArgs(isChecked ? CheckedEvent : UncheckedEvent, toggle));
        }
    }
}
