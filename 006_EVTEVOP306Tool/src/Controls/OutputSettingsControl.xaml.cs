/*
 * Provides a user control of five on/off switches (output enable, global mute, left and right
 * channel, audio development) plus seven dependency properties that a host can set or bind. The
 * Checked and Unchecked handlers of each switch pass the switch's current state to SetGuiChecked,
 * keyed by a short string. Only the output switch's key goes on to OutputEnabledChanged, which
 * enables or disables the other four switches. Each dependency property's change callback writes
 * the new value back through the matching CLR wrapper.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace EVTEVO.P306Tool.Controls
{
    /// <summary>
    /// Interaction logic for OutputSettingsControl.xaml
    /// </summary>
    public partial class OutputSettingsControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only through NotifyPropertyChange, and only when at least one handler is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Accessors

        /// <summary>
        /// Registered with OutputSettingsControl as owner, which lets the callback cast the
        /// DependencyObject it receives to this type; the default is an empty string rather than
        /// null.
        /// </summary>
        public static DependencyProperty OutputPositionProperty =
            DependencyProperty.Register("OutputPosition", typeof(string), typeof(OutputSettingsControl),
            new PropertyMetadata(string.Empty,
                new PropertyChangedCallback(OnOutputPositionPropertyChanged)));

        /// <summary>
        /// CLR wrapper only: bindings, styles and XAML set the value through SetValue directly, so
        /// extra logic placed here will not run for them.
        /// </summary>
        public string OutputPosition
        {
            get { return (string)GetValue(OutputPositionProperty); }
            set { SetValue(OutputPositionProperty, value);  }
        }

        /// <summary>
        /// Defaults to false, like the other four bool properties below, and its callback reassigns
        /// the new value through the wrapper.
        /// </summary>
        public static DependencyProperty OutputCheckedProperty =
            DependencyProperty.Register("OutputChecked", typeof(bool), typeof(OutputSettingsControl),
            new PropertyMetadata(false,
                new PropertyChangedCallback(OnOutputCheckedPropertyChanged)));

        public bool OutputChecked
        {
            get { return (bool)GetValue(OutputCheckedProperty); }
            set { SetValue(OutputCheckedProperty, value); }
        }

        public static DependencyProperty GlobalMuteCheckedProperty =
            DependencyProperty.Register("GlobalMuteChecked", typeof(bool), typeof(OutputSettingsControl),
            new PropertyMetadata(false,
                new PropertyChangedCallback(OnGlobalMuteCheckedPropertyChanged)));

        public bool GlobalMuteChecked
        {
            get { return (bool)GetValue(GlobalMuteCheckedProperty); }
            set { SetValue(GlobalMuteCheckedProperty, value); }
        }

        public static DependencyProperty USBLeftCheckedProperty =
            DependencyProperty.Register("USBLeftChecked", typeof(bool), typeof(OutputSettingsControl),
            new PropertyMetadata(false,
                new PropertyChangedCallback(OnUSBLeftCheckedPropertyChanged)));

        public bool USBLeftChecked
        {
            get { return (bool)GetValue(USBLeftCheckedProperty); }
            set { SetValue(USBLeftCheckedProperty, value); }
        }

        public static DependencyProperty USBRightCheckedProperty =
            DependencyProperty.Register("USBRightChecked", typeof(bool), typeof(OutputSettingsControl),
            new PropertyMetadata(false,
                new PropertyChangedCallback(OnUSBRightCheckedPropertyChanged)));

        public bool USBRightChecked
        {
            get { return (bool)GetValue(USBRightCheckedProperty); }
            set { SetValue(USBRightCheckedProperty, value); }
        }

        /// <summary>
        /// The field is spelled differently from the registered name "AudioDevelopmentChecked":
        /// XAML bindings use the registered name, while code must use this field.
        /// </summary>
        public static DependencyProperty AudioDevelepmentCheckedProperty =
            DependencyProperty.Register("AudioDevelopmentChecked", typeof(bool), typeof(OutputSettingsControl),
            new PropertyMetadata(false,
                new PropertyChangedCallback(OnAudioDevelepmentCheckedPropertyChanged)));

        public bool AudioDevelopmentChecked
        {
            get { return (bool)GetValue(AudioDevelepmentCheckedProperty); }
            set { SetValue(AudioDevelepmentCheckedProperty, value); }
        }

        /// <summary>
        /// Defaults to Visibility.Hidden, which still reserves layout space, unlike Collapsed.
        /// </summary>
        public static DependencyProperty AdvancedVisibilityProperty =
            DependencyProperty.Register("AdvancedVisibility", typeof(Visibility), typeof(OutputSettingsControl),
            new PropertyMetadata(Visibility.Hidden,
                new PropertyChangedCallback(OnAdvancedVisibilityPropertyChanged)));

        public Visibility AdvancedVisibility
        {
            get { return  (Visibility)GetValue(AdvancedVisibilityProperty); }
            set { SetValue(AdvancedVisibilityProperty, value); }
        }

        #endregion

        #region Constructors
        public OutputSettingsControl()
        {
            // Builds the XAML tree, including the named switches the handlers below use, so none
            // of them may be touched before this call.
            InitializeComponent();
        }
        #endregion

        #region User Interaction

        /// <summary>
        /// Each callback casts the sender to this control and assigns the new value through the CLR
        /// wrapper. That wrapper calls SetValue with the value the property already holds, so the
        /// dependency property system sees no change and does not call back again.
        /// </summary>
        public static void OnOutputPositionPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            // A null new value is stored as null, not replaced by the empty-string default.
            p.OutputPosition = dp.NewValue as string;
        }

        public  static void OnOutputCheckedPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            // The unboxing cast relies on the property being registered as bool, which makes
            // NewValue a boxed bool.
            p.OutputChecked = (bool)dp.NewValue;
        }

        public  static void OnGlobalMuteCheckedPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            p.GlobalMuteChecked = (bool)dp.NewValue;
        }

        public static void OnUSBLeftCheckedPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            p.USBLeftChecked = (bool)dp.NewValue;
        }

        public static void OnUSBRightCheckedPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            p.USBRightChecked = (bool)dp.NewValue;
        }

        public static void OnAudioDevelepmentCheckedPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            p.AudioDevelopmentChecked = (bool)dp.NewValue;
        }

        public static void OnAdvancedVisibilityPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            OutputSettingsControl p = (OutputSettingsControl)doj;
            p.AdvancedVisibility = (Visibility)dp.NewValue;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Checked and Unchecked for the same switch share one body. Both read IsChecked after the
        /// toggle, so the value passed is true from Checked and false from Unchecked.
        /// </summary>
        private void OutputEnabledSwitch_Checked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Output", OutputEnabledSwitch.IsChecked);
        }

        private void OutputEnabledSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Output", OutputEnabledSwitch.IsChecked);
        }

        private void GlobalMuteEnabledSwitch_Checked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Global", GlobalMuteEnabledSwitch.IsChecked);
        }

        private void GlobalMuteEnabledSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Global", GlobalMuteEnabledSwitch.IsChecked);
        }

        private void LeftChannelEnabledSwitch_Checked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Left", LeftChannelEnabledSwitch.IsChecked);
        }

        private void LeftChannelEnabledSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Left", LeftChannelEnabledSwitch.IsChecked);
        }

        private void RightChannelEnabledSwitch_Checked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Right", RightChannelEnabledSwitch.IsChecked);
        }

        private void RightChannelEnabledSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Right", RightChannelEnabledSwitch.IsChecked);
        }

        private void AudioDevelopmentEnabledSwitch_Checked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Audio", AudioDevelopmentEnabledSwitch.IsChecked);
        }

        private void AudioDevelopmentEnabledSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetGuiChecked("Audio", AudioDevelopmentEnabledSwitch.IsChecked);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Routes a switch's new state by key: "Output", "Global", "Left", "Right" or "Audio". A
        /// key that matches no case does nothing. The value is written back to the same switch it
        /// was read from, so that write leaves IsChecked as it was.
        /// </summary>
        private void SetGuiChecked(string sender, bool value)
        {
            switch (sender)
            {
                case "Output":
                    {
                        OutputEnabledSwitch.IsChecked = value;
                        // Only the output switch cascades. For example, unchecking it passes false
                        // here, which greys out the other four switches while they keep whatever
                        // checked state they had.
                        OutputEnabledChanged(value);
                        break;
                    }
                case "Global":
                    {
                        GlobalMuteEnabledSwitch.IsChecked = value;
                        break;
                    }
                case "Left":
                    {
                        LeftChannelEnabledSwitch.IsChecked = value;
                        break;
                    }
                case "Right":
                    {
                        RightChannelEnabledSwitch.IsChecked = value;
                        break;
                    }
                case "Audio":
                    {
                        AudioDevelopmentEnabledSwitch.IsChecked = value;
                        break;
                    }
            }
        }
        /// <summary>
        /// Sets IsEnabled, not IsChecked, on the four dependent switches, so re-checking the output
        /// switch re-enables them with their earlier on/off states intact.
        /// </summary>
        private void OutputEnabledChanged(bool value)
        {
            GlobalMuteEnabledSwitch.IsEnabled = value;
            LeftChannelEnabledSwitch.IsEnabled = value;
            RightChannelEnabledSwitch.IsEnabled = value;
            AudioDevelopmentEnabledSwitch.IsEnabled = value;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Sends the given name as the changed property without checking it against the control's
        /// real properties.
        /// </summary>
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
