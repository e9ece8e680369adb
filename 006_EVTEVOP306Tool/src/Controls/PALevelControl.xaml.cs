/*
 * Provides a labelled gain slider for one output. The host sets InputText to name the output, and
 * sets TrackBarValue, TrackBarMinValue and TrackBarMaxValue to give the level and its bounds, all
 * as dependency properties. Slider value changes and mouse-wheel events both refresh a value label
 * shown in dB and raise PropertyChanged. The wheel handler moves the slider by one per event but
 * stops at the minimum and maximum properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace EVTEVO.P306Tool.Controls
{
    /// <summary>
    /// Interaction logic for PALevelControl.xaml
    /// </summary>
    public partial class PALevelControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Fields

        /// <summary>
        /// Unit suffix that SetTrackBarDisplay appends after the numeric value.
        /// </summary>
        private static string GainPostValueSymbol = "dB";
        
        #endregion

        #region Constructor

        public PALevelControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Accessors

        public static DependencyProperty InputTextProperty =
            DependencyProperty.Register("InputText", typeof(string), typeof(PALevelControl),
            new PropertyMetadata(string.Empty,
                new PropertyChangedCallback(OnInputTextPropertyChanged)));

        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set 
            { 
                SetValue(InputTextProperty, value);
                // The label text is "Output" followed by the value: InputText "2" shows "Output
                // 2", and a null value shows "Output " with nothing after it.
                LabelDisplayText.Text = string.Format("Output {0}",value);
            }
        }

        public static DependencyProperty TrackBarValueProperty =
            DependencyProperty.Register("TrackBarValue", typeof(int), typeof(PALevelControl),
            new PropertyMetadata(0,
                new PropertyChangedCallback(OnTrackBarValuePropertyChanged)));


        public int TrackBarValue
        {
            get { return (int)GetValue(TrackBarValueProperty); }
            set { SetValue(TrackBarValueProperty, value); }
        }

        /// <summary>
        /// Both bounds default to 0, so until the host sets them the wheel handler can move the
        /// slider in neither direction, because 0 &lt; 0 and 0 &gt; 0 are both false.
        /// </summary>
        public static DependencyProperty TrackBarMaxValueProperty =
            DependencyProperty.Register("TrackBarMaxValue", typeof(int), typeof(PALevelControl),
            new PropertyMetadata(0,
                new PropertyChangedCallback(OnTrackBarMaxValuePropertyChanged)));


        public int TrackBarMaxValue
        {
            get { return (int)GetValue(TrackBarMaxValueProperty); }
            set { SetValue(TrackBarMaxValueProperty, value); }
        }

        public static DependencyProperty TrackBarMinValueProperty =
            DependencyProperty.Register("TrackBarMinValue", typeof(int), typeof(PALevelControl),
            new PropertyMetadata(0,
                new PropertyChangedCallback(OnTrackBarMinValuePropertyChanged)));

        public int TrackBarMinValue
        {
            get { return (int)GetValue(TrackBarMinValueProperty); }
            set { SetValue(TrackBarMinValueProperty, value); }
        }

        #endregion

        #region User Interaction

        public static void OnInputTextPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            PALevelControl p = (PALevelControl)doj;
            // Calling back through the wrapper is what updates LabelDisplayText when the value
            // arrives through a binding or SetValue, since those skip the wrapper's setter.
            p.InputText = dp.NewValue as string;
        }

        public static void OnTrackBarValuePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            PALevelControl p = (PALevelControl)doj;
            p.TrackBarValue = (int) dp.NewValue;
        }

        public static void OnTrackBarMaxValuePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            PALevelControl p = (PALevelControl)doj;
            p.TrackBarMaxValue = (int)dp.NewValue;
        }

        public static void OnTrackBarMinValuePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            PALevelControl p = (PALevelControl)doj;
            p.TrackBarMinValue = (int)dp.NewValue;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Notifies under the name "TrackBarValue", while the wheel handler notifies "Gain", so
        /// listeners must watch the name that matches each path.
        /// </summary>
        private void TrackBarSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTrackBarDisplay();
            NotifyPropertyChange("TrackBarValue");
        }

        /// <summary>
        /// Any Delta above zero counts as one step up, and any other value, zero included, counts
        /// as one step down. A larger Delta still moves only one unit.
        /// </summary>
        private void TrackBarSlider_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scroll up
            if (e.Delta > 0)
            {
                // The bound check reads TrackBarValue, not the slider's own Value: with a max of
                // 10 and TrackBarValue at 10, scrolling up leaves the slider unchanged.
                if (this.TrackBarValue < this.TrackBarMaxValue)
                {
                    this.TrackBarSlider.Value += 1;
                }
          
            }
            else //Scroll down
            {
                if (this.TrackBarValue > this.TrackBarMinValue)
                {
                    this.TrackBarSlider.Value -= 1;
                }
            }
            // Runs even when a bound was reached and nothing moved, so the label is refreshed
            // either way.
            SetTrackBarDisplay();
            NotifyPropertyChange("Gain");
        }
        #endregion

        #region Private Functions
        private void SetTrackBarDisplay()
        {
            // Shows TrackBarValue, so 5 displays as "5 dB"; the slider's Value is not read here.
            this.labelValue.Text = string.Format("{0} {1}", TrackBarValue, GainPostValueSymbol);
        }
        #endregion

        #region Utility Methods

        private void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
