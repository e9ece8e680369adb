/*
 * Button that carries vector-drawing and color settings as dependency properties for its style or
 * template to bind to, and flips its own IsChecked flag on every click. The class itself draws
 * nothing; it only stores DrawingSource, HoverDrawingSource, the two colors and the UseHoverColor
 * switch so that XAML can read them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EVTEVO.Wpf.Controls
{
    public class DrawingButton : Button
    {
        public static readonly DependencyProperty DrawingSourceProperty =
            DependencyProperty.Register("DrawingSource",
                typeof(DrawingBrush), typeof(DrawingButton), new UIPropertyMetadata(null));

        public static readonly DependencyProperty HoverDrawingSourceProperty =
            DependencyProperty.Register("HoverDrawingSource",
                typeof(DrawingBrush), typeof(DrawingButton), new UIPropertyMetadata(null));

        /// <summary>
        /// The default brush is created once in the metadata, so every DrawingButton that never
        /// sets DrawingColor shares that same DarkGray brush instance.
        /// </summary>
        public static readonly DependencyProperty DrawingColorProperty =
            DependencyProperty.Register("DrawingColor",
                typeof(SolidColorBrush), typeof(DrawingButton),
                new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

        /// <summary>
        /// Registered under the name DrawingHoverColor, which is the name XAML bindings and setters
        /// must use, not the field name.
        /// </summary>
        public static readonly DependencyProperty DrawingColorHoverProperty =
            DependencyProperty.Register("DrawingHoverColor",
                typeof(SolidColorBrush), typeof(DrawingButton),
                new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        /// <summary>
        /// No metadata is given, so IsChecked starts as false, the default for bool.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked",
                typeof(bool), typeof(DrawingButton));

        public static readonly DependencyProperty UseHoverColorProperty =
            DependencyProperty.Register("UseHoverColor",
                typeof(bool), typeof(DrawingButton));

        public DrawingBrush DrawingSource
        {
            get { return (DrawingBrush)GetValue(DrawingSourceProperty); }
            set { SetValue(DrawingSourceProperty, value); }
        }

        public DrawingBrush HoverDrawingSource
        {
            get { return (DrawingBrush)GetValue(HoverDrawingSourceProperty); }
            set { SetValue(HoverDrawingSourceProperty, value); }
        }

        public SolidColorBrush DrawingColor
        {
            get { return (SolidColorBrush)GetValue(DrawingColorProperty); }
            set { SetValue(DrawingColorProperty, value); }
        }

        public SolidColorBrush DrawingHoverColor
        {
            get { return (SolidColorBrush)GetValue(DrawingColorHoverProperty); }
            set { SetValue(DrawingColorHoverProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public bool UseHoverColor
        {
            get { return (bool)GetValue(UseHoverColorProperty); }
            set { SetValue(UseHoverColorProperty, value); }
        }

        protected override void OnClick()
        {
            // Toggling before base.OnClick means Click handlers and any bound command already see
            // the new value; for example a button at false reads true inside its Click handler.
            this.IsChecked = !this.IsChecked;

            base.OnClick();
        }
    }
}
