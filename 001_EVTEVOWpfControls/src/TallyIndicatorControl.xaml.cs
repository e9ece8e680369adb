/*
 * User control exposing a tally flag and color plus slider settings as dependency properties for
 * its XAML to bind to. It starts gray with a red tally color, and a left-button release on the
 * indicator sets ControlsVisible to true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EVTEVO.Wpf.Controls
{
    public partial class TallyIndicatorControl : UserControl
    {
        #region DependencyProps

        /// <summary>
        /// Each property gets a default in its metadata: false for the flags, null for the color
        /// and 0 for the slider values.
        /// </summary>
        public static DependencyProperty TallyProperty =
            DependencyProperty.Register("Tally", typeof(bool), typeof(TallyIndicatorControl), new UIPropertyMetadata(false));

        public static DependencyProperty TallyColorProperty =
            DependencyProperty.Register("TallyColor", typeof(Brush), typeof(TallyIndicatorControl), new UIPropertyMetadata(null));

        public static DependencyProperty ControlsVisibleProperty =
            DependencyProperty.Register("ControlsVisible", typeof(bool), typeof(TallyIndicatorControl), new UIPropertyMetadata(false));

        public static DependencyProperty SliderValueProperty =
            DependencyProperty.Register("SliderValue", typeof(int), typeof(TallyIndicatorControl), new UIPropertyMetadata(0));

        /// <summary>
        /// Registered as SliderMinimum, which is the name bindings use; the CLR wrapper below is
        /// SliderMiniumum.
        /// </summary>
        public static DependencyProperty SliderMinimumProperty =
            DependencyProperty.Register("SliderMinimum", typeof(int), typeof(TallyIndicatorControl), new UIPropertyMetadata(0));

        /// <summary>
        /// With minimum and maximum both defaulting to 0, a slider bound to them has no range until
        /// one is set.
        /// </summary>
        public static DependencyProperty SliderMaximumProperty =
            DependencyProperty.Register("SliderMaximum", typeof(int), typeof(TallyIndicatorControl), new UIPropertyMetadata(0));

        #endregion

        #region Public Props

        public bool Tally
        {
            get { return (bool)GetValue(TallyProperty); }
            set { SetValue(TallyProperty, value); }
        }

        public Brush TallyColor
        {
            get { return (Brush)GetValue(TallyColorProperty); }
            set { SetValue(TallyColorProperty, value); }
        }

        public bool ControlsVisible
        {
            get { return (bool)GetValue(ControlsVisibleProperty); }
            set { SetValue(ControlsVisibleProperty, value); }
        }

        public int SliderValue
        {
            get { return (int)GetValue(SliderValueProperty); }
            set { SetValue(SliderValueProperty, value); }
        }

        public int SliderMiniumum
        {
            get { return (int)GetValue(SliderMinimumProperty); }
            set { SetValue(SliderMinimumProperty, value); }
        }

        public int SliderMaximum
        {
            get { return (int)GetValue(SliderMaximumProperty); }
            set { SetValue(SliderMaximumProperty, value); }
        }
        #endregion

        #region Contructors

        public TallyIndicatorControl()
        {
            InitializeComponent();
            // These are local values set after InitializeComponent, so they outrank style setters,
            // while attributes written where the control is used are applied after construction
            // and replace them.
            Background = Brushes.Gray;
            TallyColor = Brushes.Red;
        }
        #endregion

        #region Event Handlers

        private void TallyIndicatorButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This handler only sets the flag to true, never back to false.
            ControlsVisible = true;
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }
        #endregion
    }
}
