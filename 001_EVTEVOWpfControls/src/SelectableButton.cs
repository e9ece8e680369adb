/*
 * Button with an IsSelected flag that the class never changes itself; the static constructor
 * points its default style lookup at SelectableButton, so WPF uses a theme style keyed to this
 * type instead of the plain Button one.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTEVO.Wpf.Controls
{
    public class SelectableButton : Button
    {
        public static readonly DependencyProperty IsSelectedProperty;

        static SelectableButton()
        {
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectableButton));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectableButton), new FrameworkPropertyMetadata(typeof(SelectableButton)));
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
    }
}
