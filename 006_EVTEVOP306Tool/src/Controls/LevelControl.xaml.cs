/*
 * A WPF user control that shows one audio channel's level row: a caption, a gain slider with a
 * text readout, and enable and error states. Each public setting is a dependency property whose
 * change callback writes the new value back through the CLR setter, so values that come from XAML
 * or bindings run the same side effects as code does, such as relabelling, redrawing the readout,
 * or dimming or disabling parts. The slider's ValueChanged and MouseWheel handlers refresh the
 * readout and raise PropertyChanged with the name "Gain", and the microphone error path raises it
 * with "MicrophoneError". Enable state is shown by setting IsEnabled and Opacity on the same four
 * named elements, so HandleEnableStatus, ChangeOpacity and the error path overwrite one another
 * and the last call wins.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EVTEVO.P306Tool.Controls
{
    /// <summary>
    /// Interaction logic for LevelControl.xaml
    /// </summary>
    public partial class LevelControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Unit appended after every readout value, in both input and output modes.
        /// </summary>
        private static String GainPostValueSymbol = "dB";

        /// <summary>
        /// Raised by NotifyPropertyChange with the names "Gain" and "MicrophoneError", which are
        /// not the names of this control's dependency properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public LevelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses the readout formula in SetTrackBarDisplay and stops the InputEnabled setter from
        /// acting; changing it does not redraw the readout by itself.
        /// </summary>
        public bool IsInput
        {
            get { return (bool)GetValue(IsInputProperty); }
            set { SetValue(IsInputProperty, value); }
        }

        /// <summary>
        /// Only changes the opacity of the caption, value panel, value label and level info. Unlike
        /// HandleEnableStatus it leaves IsEnabled alone, so false dims these parts but they stay
        /// usable.
        /// </summary>
        public bool ControlEnabled
        {
            get { return (bool)GetValue(ControlEnabledProperty); }
            set 
            { 
                SetValue(ControlEnabledProperty, value);

                ChangeOpacity(value);
            }
        }

        public String InputText 
        {
            get { return (String)GetValue(InputTextProperty); }
            set 
            { 
                SetValue(InputTextProperty, value);
                // The caption gets an "Input" prefix, so "3" becomes "Input 3"; a null value from
                // the callback gives "Input " because String.Format prints null as empty.
                labelDisplayText.Text = String.Format("Input {0}", value);
            }  
        }

        public Visibility VUMeterVisible
        {
            get { return (Visibility)GetValue(VuMeterVisibleProperty); }
            set { SetValue(VuMeterVisibleProperty, value); }
        }

        public float VUMeterValue 
        {
            get { return (float)GetValue(VuMeterValueProperty); }
            set { SetValue(VuMeterValueProperty, value); } 
        }

        public SolidColorBrush VULevelColor 
        {
            get { return (SolidColorBrush)GetValue(VULevelColorProperty); }
            set { SetValue(VULevelColorProperty, value); }
        }

        public SolidColorBrush VULevelColorLight
        {
            get { return (SolidColorBrush)GetValue(VULevelColorLightProperty); }
            set { SetValue(VULevelColorLightProperty, value); }
        }

        public int TrackBarValue 
        {
            get 
            { 
                return (int)GetValue(TrackBarValueProperty); 
            }
            set 
            {
                SetValue(TrackBarValueProperty, value);

                // The readout is computed from trackBarSlider.Value and not from this property, so
                // it shows this value only once the slider holds it.
                SetTrackBarDisplay();
            }
        }

        public int TrackBarMaxValue
        {
            get { return (int)GetValue(TrackBarValueMaxProperty); }
            set { SetValue(TrackBarValueMaxProperty, value); }
        }

        public int TrackBarMinValue
        {
            get { return (int)GetValue(TrackBarValueMinProperty); }
            set { SetValue(TrackBarValueMinProperty, value); }
        }

        public int TrackBarTickFrequency
        {
            get
            {
                return (int)GetValue(TrackBarTickFrequencyProperty);
            }
            set
            {
                SetValue(TrackBarTickFrequencyProperty, value);
            }
        }

        /// <summary>
        /// Text placed before the number in the readout; changing it does not redraw, and the new
        /// symbol appears on the next slider change or TrackBarValue assignment.
        /// </summary>
        public String TrackBarPreValueSymbol
        {
            set { SetValue(TrackBarPreValueSymbolProperty, value); }
            get { return GetValue(TrackBarPreValueSymbolProperty) as String; }
        }

        #region Enable and Error handling

        /// <summary>
        /// Acts only when IsInput is false. There, true leads to HandleEnableStatus(false), which
        /// sets IsEnabled true at full opacity, and false greys and dims the four display parts.
        /// </summary>
        public bool InputEnabled
        {
            get { return (bool)GetValue(InputEnabledProperty); }
            set 
            {
                if(!IsInput)
                {
                    SetValue(InputEnabledProperty, value);
                    HandleEnableStatus(!value);   // The property is used opposite as it is not matching
                } 
            }
        }

        public Visibility InputEnabledVisible
        {
            get { return (Visibility)GetValue(InputEnabledVisibleProperty); }
            set { SetValue(InputEnabledVisibleProperty, value); }
        }

        /// <summary>
        /// Collapsed means no error; any other visibility, Hidden included, disables the slider
        /// through ChangeErrorStatus.
        /// </summary>
        public Visibility MicrophoneError
        {
            get { return (Visibility)GetValue(MicrophoneErrorProperty); }
            set 
            { 
                SetValue(MicrophoneErrorProperty, value); 
                ChangeErrorStatus();
            }
        }

        public Visibility AudioBlockMarkerVisibility
        {
            set { SetValue(AudioBlockMarkerVisibilityProperty, value); }
            get { return (Visibility)GetValue(AudioBlockMarkerVisibilityProperty); }
        }

        #endregion

        #region DependancyProperty

        /// <summary>
        /// WPF calls each change callback only when the effective value changes, so the setter's
        /// inner SetValue with the same value does not recurse. Defaults never raise callbacks, so
        /// side effects such as the caption text wait for the first assignment.
        /// </summary>
        public static DependencyProperty IsInputProperty = DependencyProperty.Register(
             "IsInput", typeof(bool), typeof(LevelControl), new FrameworkPropertyMetadata(false,
                new PropertyChangedCallback(OnIsInputPropertyChanged)));

        public static DependencyProperty ControlEnabledProperty = DependencyProperty.Register(
             "ControlEnabled", typeof(bool), typeof(LevelControl), new FrameworkPropertyMetadata(true,
                new PropertyChangedCallback(OnControlEnabledPropertyChanged)));

        public static DependencyProperty InputTextProperty = DependencyProperty.Register(
            "InputText", typeof(String), typeof(LevelControl), new FrameworkPropertyMetadata(String.Empty, new
               PropertyChangedCallback(OnInputTextPropertyChanged)));

        public static DependencyProperty VuMeterVisibleProperty = DependencyProperty.Register(
            "VUMeterVisible", typeof(Visibility), typeof(LevelControl),
            new FrameworkPropertyMetadata((Visibility)Visibility.Visible, new
                PropertyChangedCallback(OnVuMeterVisiblePropertyChanged))); 

        public static DependencyProperty VuMeterValueProperty = DependencyProperty.Register(
            "VUMeterValue", typeof(float), typeof(LevelControl), new FrameworkPropertyMetadata(0F, new
                PropertyChangedCallback(OnVuMeterValuePropertyChanged))); 

        public static DependencyProperty VULevelColorProperty = DependencyProperty.Register(
            "VULevelColor", typeof(SolidColorBrush), typeof(LevelControl), new FrameworkPropertyMetadata(null, new
                PropertyChangedCallback(OnVULevelColorPropertyChanged)));

        public static DependencyProperty VULevelColorLightProperty = DependencyProperty.Register(
            "VULevelColorLight", typeof(SolidColorBrush), typeof(LevelControl), new FrameworkPropertyMetadata(null, new
                PropertyChangedCallback(OnVULevelColorLightPropertyChanged)));

        /// <summary>
        /// Because the default -1 raises no callback, labelValue stays unset until a value is
        /// assigned or the slider moves.
        /// </summary>
        public static DependencyProperty TrackBarValueProperty = DependencyProperty.Register(
            "TrackBarValue", typeof(int), typeof(LevelControl), new FrameworkPropertyMetadata(-1, new
                PropertyChangedCallback(OnTrackBarValuePropertyChanged)));

        public static DependencyProperty TrackBarValueMaxProperty = DependencyProperty.Register(
            "TrackBarMaxValue", typeof(int), typeof(LevelControl), new FrameworkPropertyMetadata(0, new
                PropertyChangedCallback(OnTrackBarValueMaxPropertyChanged)));

        public static DependencyProperty TrackBarValueMinProperty = DependencyProperty.Register(
            "TrackBarMinValue", typeof(int), typeof(LevelControl), new FrameworkPropertyMetadata(0, new
                PropertyChangedCallback(OnTrackBarValueMinPropertyChanged)));

        public static DependencyProperty TrackBarTickFrequencyProperty = DependencyProperty.Register(
            "TrackBarTickFrequency", typeof(int), typeof(LevelControl), new FrameworkPropertyMetadata(0, new
                PropertyChangedCallback(OnTrackBarTickFrequencyPropertyChanged)));

        public static DependencyProperty TrackBarPreValueSymbolProperty = DependencyProperty.Register(
            "TrackBarPreValueSymbol", typeof(String), typeof(LevelControl), new FrameworkPropertyMetadata(String.Empty, new
                PropertyChangedCallback(OnTrackBarPreValueSymbolPropertyChanged)));

        public static DependencyProperty InputEnabledProperty = DependencyProperty.Register(
            "InputEnabled", typeof(bool), typeof(LevelControl),
            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnInputEnabledPropertyChanged)));

        /// <summary>
        /// Hidden by default, which makes both enable checkbox handlers do nothing until this is
        /// set to Visible.
        /// </summary>
        public static DependencyProperty InputEnabledVisibleProperty = DependencyProperty.Register(
            "InputEnabledVisible", typeof(Visibility), typeof(LevelControl),
             new FrameworkPropertyMetadata(Visibility.Hidden, new PropertyChangedCallback(OnInputEnabledVisiblePropertyChanged)));

        /// <summary>
        /// The Collapsed default matches the no-error state and raises no callback, so the slider
        /// keeps whatever IsEnabled the XAML gives it.
        /// </summary>
        public static DependencyProperty MicrophoneErrorProperty = DependencyProperty.Register(
            "MicrophoneError", typeof(Visibility), typeof(LevelControl), 
            new FrameworkPropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnMicrophoneErrorPropertyChanged)));

        public static DependencyProperty AudioBlockMarkerVisibilityProperty = DependencyProperty.Register(
           "AudioBlockMarkerVisibility", typeof(Visibility), typeof(LevelControl),
           new FrameworkPropertyMetadata(Visibility.Visible, new PropertyChangedCallback(OnAudioBlockMarkerVisibilityPropertyChanged)));

        #endregion
        #region Properties Chage Events

        /// <summary>
        /// The cast succeeds because every property here is registered with owner type
        /// LevelControl; reassigning the CLR property sends the value through its setter's side
        /// effects.
        /// </summary>
        public static void OnIsInputPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.IsInput = (bool)dp.NewValue;
        }

        public static void OnControlEnabledPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.ControlEnabled = (bool)dp.NewValue;
        }

        public static void OnInputTextPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.InputText = dp.NewValue as String;
        }

        public static void OnVuMeterVisiblePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.VUMeterVisible = (Visibility)dp.NewValue;
        }

        public static void OnVuMeterValuePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.VUMeterValue = (float)dp.NewValue;
        }

        public static void OnVULevelColorPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.VULevelColor = (SolidColorBrush)dp.NewValue;
        }

        public static void OnVULevelColorLightPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.VULevelColorLight = (SolidColorBrush)dp.NewValue;
        }

        public static void OnTrackBarValuePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.TrackBarValue = Convert.ToInt32(dp.NewValue);
        }

        public static void OnTrackBarValueMaxPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.TrackBarMaxValue = Convert.ToInt32(dp.NewValue);
        }

        public static void OnTrackBarValueMinPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.TrackBarMinValue = Convert.ToInt32(dp.NewValue);
        }

        public static void OnTrackBarTickFrequencyPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.TrackBarTickFrequency = Convert.ToInt32(dp.NewValue);
        }

        public static void OnTrackBarPreValueSymbolPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.TrackBarPreValueSymbol = dp.NewValue as String;
        }

        /// <summary>
        /// WPF has already stored the new value when this runs, so for input controls the setter's
        /// IsInput check skips only HandleEnableStatus and the stored value still changes.
        /// </summary>
        public static void OnInputEnabledPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.InputEnabled = (bool)dp.NewValue;
        }

        public static void OnInputEnabledVisiblePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.InputEnabledVisible = (Visibility)dp.NewValue;
        }

        public static void OnMicrophoneErrorPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.MicrophoneError = (Visibility)dp.NewValue;
        }

        public static void OnAudioBlockMarkerVisibilityPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            var audioLevel = doj as LevelControl;
            audioLevel.AudioBlockMarkerVisibility = (Visibility)dp.NewValue;
        }
        #endregion

        #region UI events

        /// <summary>
        /// Runs on every slider change, including the steps the mouse wheel handler makes.
        /// </summary>
        private void trackBarSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTrackBarDisplay();

            NotifyPropertyChange("Gain");
        }

        /// <summary>
        /// Each wheel event moves the slider by exactly one, whatever the size of Delta, and a
        /// Delta of zero counts as down. Limits are checked against TrackBarValue rather than the
        /// slider's own Value. When the slider moves, ValueChanged has already refreshed the
        /// readout and raised "Gain", so the two calls at the end repeat that.
        /// </summary>
        private void trackBarSlider_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)    // Up
            {
                if (TrackBarValue < TrackBarMaxValue)
                {
                    trackBarSlider.Value += 1.0;
                }
            }
            else        // Down
            {
                if (TrackBarValue > TrackBarMinValue)
                {
                    trackBarSlider.Value -= 1.0;
                }
            }

            SetTrackBarDisplay();

            NotifyPropertyChange("Gain");
        }

        /// <summary>
        /// Checked enables the parts: HandleEnableStatus(false) sets IsEnabled true at full
        /// opacity. This only acts while InputEnabledVisible shows the checkbox.
        /// </summary>
        private void CheckboxEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (InputEnabledVisible == Visibility.Visible)
            {
                HandleEnableStatus(false);
            }
        }

        /// <summary>
        /// Unchecked greys out and dims the four display parts, under the same visibility condition
        /// as the Checked handler.
        /// </summary>
        private void CheckboxEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            if (InputEnabledVisible == Visibility.Visible)
            {
                HandleEnableStatus(true);
            }
        }
        #endregion

        /// <summary>
        /// Input mode shows the slider value minus 40 and adds a plus sign above zero: 46 gives
        /// "+6", 40 gives "0", and 30 gives "-10" because the number carries its own minus. Output
        /// mode multiplies by 3, so 5 shows "15". Both modes format the text as prefix, number and
        /// "dB" joined by spaces, so an empty prefix leaves a leading space.
        /// </summary>
        private void SetTrackBarDisplay()
        {
            if (IsInput)
            {
                var TrackBarPreValue = String.Empty;
                if ((trackBarSlider.Value - 40.0) > 0)
                    TrackBarPreValue = "+";
                labelValue.Text = String.Format("{0} {1} {2}",
                    TrackBarPreValueSymbol, TrackBarPreValue + (trackBarSlider.Value - 40.0), GainPostValueSymbol);
            }
            else
            {
                labelValue.Text = String.Format("{0} {1} {2}", TrackBarPreValueSymbol, trackBarSlider.Value * 3, GainPostValueSymbol);
            }
        }

        /// <summary>
        /// The parameter is inverted before use. True disables and dims the caption, value panel,
        /// value label and level info, and false enables them at full opacity, so callers pass the
        /// negation of their enabled flag.
        /// </summary>
        private void HandleEnableStatus(bool isEnabled)
        {
            labelDisplayText.IsEnabled = !isEnabled;
            panelValue.IsEnabled = !isEnabled;
            labelValue.IsEnabled = !isEnabled;
            levelInfo.IsEnabled = !isEnabled;

            ChangeOpacity(!isEnabled);
        }

        /// <summary>
        /// True gives opacity 100.0 and false gives 0.3. Both apply to the same four elements
        /// HandleEnableStatus touches; the slider itself is never dimmed here.
        /// </summary>
        private void ChangeOpacity(bool value)
        {
            var opacity = 0.0;
            if (value)
            {
                opacity = 100.0;
            }
            else
            {
               opacity = 0.3;
            }

            labelDisplayText.Opacity = opacity;
            panelValue.Opacity = opacity;
            labelValue.Opacity = opacity;
            levelInfo.Opacity = opacity;
        }

        /// <summary>
        /// Opacity follows the slider's new enabled state. Clearing an error therefore restores
        /// full opacity on the display parts, even if ControlEnabled or InputEnabled had dimmed
        /// them.
        /// </summary>
        private void ChangeErrorStatus()
        {
            if (MicrophoneError == Visibility.Collapsed)
            {
                trackBarSlider.IsEnabled = true;
            }
            else
            {
                trackBarSlider.IsEnabled = false;
            }
            ChangeOpacity(trackBarSlider.IsEnabled);

            NotifyPropertyChange("MicrophoneError");
        }
        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        private void NotifyPropertyChange(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
