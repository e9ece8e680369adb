/*
 * ComboBox with a MaxLength property that is copied onto the editable text box in its template
 * when the control gains focus.
 */
using System.Windows.Controls;
using System.Windows;

namespace EVTEVO.Wpf.Controls
{
    public class ComboBoxExtended: ComboBox
    {
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(ComboBoxExtended), new PropertyMetadata(int.MaxValue, OnMaxLengthChanged));

        private static void OnMaxLengthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        /// <summary>
        /// The text box exists only once the template is applied; if it is absent nothing is
        /// copied. A MaxLength changed while focused takes effect on the next focus.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (GetTemplateChild("PART_EditableTextBox") is TextBox textBox)
            {
                textBox.SetValue(TextBox.MaxLengthProperty, MaxLength);
            }

            base.OnGotFocus(e);
        }
    }
}
