/*
 * Code-behind for a WPF control that edits one microphone input, with a label, an enable toggle, a
 * record-status toggle and drop-downs for input type, pickup pattern, button action and the low-
 * and high-pass filters. Each setting is a dependency property whose change callback reruns the
 * CLR setter, so a value set by binding or XAML updates the matching child control in most cases,
 * while the selection handlers write user choices back into the same properties. OnInitialized
 * fills the drop-downs from the enum-based dictionary properties. HandleEnabledChange and
 * HandleDropDownChange share one rule: pattern, action and record status are usable only for an
 * enabled Wired input. The loading flag lets HandleRecordChange select the default drop-down
 * entries once.
 */
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.P306;
using EVTEVO.P306Tool.SupportFiles;
using EVTEVO.P306Tool.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace EVTEVO.P306Tool.Controls
{
    public partial class MicrophoneSettingsControl
    {
        /// <summary>
        /// True until HandleRecordChange has run once; it guards the one-time selection of default
        /// drop-down entries there.
        /// </summary>
        private bool loading = true;

        /// <summary>
        /// Bindings and XAML call SetValue directly and skip the CLR setter, so the callback below
        /// hands the new value to InputText to update the label. The default empty string never
        /// raises the callback, so the label is not set from here until a different value arrives.
        /// </summary>
        public static DependencyProperty InputTextProperty =
        DependencyProperty.Register("InputText", typeof(string), typeof(MicrophoneSettingsControl),
        new FrameworkPropertyMetadata(string.Empty,
        new PropertyChangedCallback(OnInputTextPropertyChanged)));

        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set
            {
                SetValue(InputTextProperty, value);
                // Example: a value of "2" shows "Input 2".
                LabelDisplayText.Content = "Input " + value;
            }
        }

        /// <summary>
        /// Re-entering the setter does not loop, because WPF raises the change callback only when
        /// the stored value changes, and the setter's SetValue stores the same value again.
        /// </summary>
        public static void OnInputTextPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.InputText = (string)dp.NewValue;
        }

        /// <summary>
        /// Default false; a binding that sets true reaches HandleEnabledChange through the callback
        /// and the setter.
        /// </summary>
        public static DependencyProperty InputIsEnabledProperty =
        DependencyProperty.Register("InputIsEnabled", typeof(bool), typeof(MicrophoneSettingsControl),
        new FrameworkPropertyMetadata(false,
        new PropertyChangedCallback(OnInputIsEnabledPropertyChanged)));

        public bool InputIsEnabled
        {
            get { return (bool)GetValue(InputIsEnabledProperty); }
            set
            {
                SetValue(InputIsEnabledProperty, value);
                HandleEnabledChange(value);
            }
        }

        public static void OnInputIsEnabledPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.InputIsEnabled = (bool)dp.NewValue;
        }

        /// <summary>
        /// Default Wireless. A default never triggers the callback, so ComboBoxInputType gets no
        /// selection from here for Wireless; HandleRecordChange covers that case once while
        /// loading.
        /// </summary>
        public static DependencyProperty MicTypeProperty =
        DependencyProperty.Register("MicType", typeof(AudioInputTypes), typeof(MicrophoneSettingsControl),
        new FrameworkPropertyMetadata(AudioInputTypes.Wireless,
        new PropertyChangedCallback(OnMicTypePropertyChanged)));

        public AudioInputTypes MicType
        {
            get { return (AudioInputTypes)GetValue(MicTypeProperty); }
            set
            {
                SetValue(MicTypeProperty, value);
                // The drop-down's selected value is set from the enum name string, not from the
                // enum value itself.
                ComboBoxInputType.SelectedValue = value.ToString();
            }
        }

        public static void OnMicTypePropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.MicType = (AudioInputTypes)dp.NewValue;
        }

        /// <summary>
        /// Default Shotgun; like MicType, that default is selected once by HandleRecordChange, not
        /// by this callback.
        /// </summary>
        public static DependencyProperty MicPatternProperty =
        DependencyProperty.Register("MicPattern", typeof(PickupPatterns), typeof(MicrophoneSettingsControl),
        new FrameworkPropertyMetadata(PickupPatterns.Shotgun,
        new PropertyChangedCallback(OnMicPatternPropertyChanged)));        

        public PickupPatterns MicPattern
        {
            get { return (PickupPatterns)GetValue(MicPatternProperty); }
            set
            {
                SetValue(MicPatternProperty, value);
                ComboBoxMicPattern.SelectedValue = value.ToString();
            }
        }

        public static void OnMicPatternPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.MicPattern = (PickupPatterns)dp.NewValue;
        }

        /// <summary>
        /// Default Record, likewise selected once by HandleRecordChange.
        /// </summary>
        public static DependencyProperty ButtonActionProperty =
       DependencyProperty.Register("ButtonAction", typeof(MicActions), typeof(MicrophoneSettingsControl),
       new FrameworkPropertyMetadata(MicActions.Record,
       new PropertyChangedCallback(OnButtonActionPropertyChanged)));

        public MicActions ButtonAction
        {
            get { return (MicActions)GetValue(ButtonActionProperty); }
            set
            {
                SetValue(ButtonActionProperty, value);
                ComboBoxInputAction.SelectedValue = value.ToString();
            }
        }

        public static void OnButtonActionPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.ButtonAction = (MicActions)dp.NewValue;
        }

        /// <summary>
        /// Drives the record-status toggle. A change away from the default false goes through
        /// HandleRecordChange, which is one of the points where the one-time loading step can run.
        /// </summary>
        public static DependencyProperty ShowRecordStatusProperty =
       DependencyProperty.Register("ShowRecordStatus", typeof(bool), typeof(MicrophoneSettingsControl),
       new FrameworkPropertyMetadata(false,
       new PropertyChangedCallback(OnShowRecordStatusPropertyChanged)));

        public bool ShowRecordStatus
        {
            get { return (bool)GetValue(ShowRecordStatusProperty); }
            set
            {
                SetValue(ShowRecordStatusProperty, value);
                HandleRecordChange(value);
            }
        }

        public static void OnShowRecordStatusPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.ShowRecordStatus = (bool)dp.NewValue;
        }

        /// <summary>
        /// Default SevenKHz, which AvailableLowPassFilters leaves out of the drop-down's list.
        /// </summary>
        public static DependencyProperty LowPassFilterProperty =
       DependencyProperty.Register("LowPassFilter", typeof(LowPassFilterValues), typeof(MicrophoneSettingsControl),
       new FrameworkPropertyMetadata(LowPassFilterValues.SevenKHz,
       new PropertyChangedCallback(OnLowPassFilterPropertyChanged)));

        public LowPassFilterValues LowPassFilter
        {
            get { return (LowPassFilterValues)GetValue(LowPassFilterProperty); }
            set
            {
                SetValue(LowPassFilterProperty, value);
                ComboBoxLowPassFilter.SelectedValue = value.ToString();
            }
        }

        public static void OnLowPassFilterPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.LowPassFilter = (LowPassFilterValues)dp.NewValue;
        }

        /// <summary>
        /// Default EightyHz, which AvailableHighPassFilters leaves out of the drop-down's list.
        /// </summary>
        public static DependencyProperty HighPassFilterProperty =
       DependencyProperty.Register("HighPassFilter", typeof(HighPassFilterValues), typeof(MicrophoneSettingsControl),
       new FrameworkPropertyMetadata(HighPassFilterValues.EightyHz,
       new PropertyChangedCallback(OnHighPassFilterPropertyChanged)));

        public HighPassFilterValues HighPassFilter
        {
            get { return (HighPassFilterValues)GetValue(HighPassFilterProperty); }
            set
            {
                SetValue(HighPassFilterProperty, value);
                ComboBoxHighPassFilter.SelectedValue = value.ToString();
            }
        }

        public static void OnHighPassFilterPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.HighPassFilter = (HighPassFilterValues)dp.NewValue;
        }

        /// <summary>
        /// Default Hidden; the setter only stores the value, so any visible effect depends on
        /// whatever reads the property.
        /// </summary>
        public static DependencyProperty AdvancedVisibilityProperty =
        DependencyProperty.Register("AdvancedVisibility", typeof(Visibility), typeof(MicrophoneSettingsControl),
        new FrameworkPropertyMetadata(Visibility.Hidden,
        new PropertyChangedCallback(OnAdvancedVisibilityPropertyChanged)));

        public Visibility AdvancedVisibility
        {
            get { return (Visibility)GetValue(AdvancedVisibilityProperty); }
            set
            {
                SetValue(AdvancedVisibilityProperty, value);
            }
        }

        public static void OnAdvancedVisibilityPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            MicrophoneSettingsControl microphone = (MicrophoneSettingsControl)doj;
            microphone.AdvancedVisibility = (Visibility)dp.NewValue;
        }

        /// <summary>
        /// InitializeComponent creates the named child controls that the setters and handlers use.
        /// </summary>
        public MicrophoneSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired is another name for EVTEVOMic, so each value is listed once.
        /// </summary>
        public Dictionary<AudioInputTypes, string> AvailableInputTypes
        {
            get
            {
                Dictionary<AudioInputTypes, string> availableTypes = new Dictionary<AudioInputTypes, string>();
                // Enum.GetValues yields one entry per declared name, so names that share a value
                // would repeat a key; the ContainsKey check keeps the first and stops
                // Dictionary.Add from throwing.
                foreach (AudioInputTypes type in Enum.GetValues(typeof(AudioInputTypes)))
                {
                    if (!availableTypes.ContainsKey(type))
                    {
                        availableTypes.Add(type, EnumHelper.GetDescription(type));
                    }
                }
                return availableTypes;
            }
        }

        public Dictionary<PickupPatterns, string> AvailableMicPatterns
        {
            get
            {
                // Builds a new dictionary on each read, mapping every pattern to its description
                // text; unlike AvailableInputTypes there is no duplicate check here.
                Dictionary<PickupPatterns, string> availablePatterns = new Dictionary<PickupPatterns, string>();
                foreach (PickupPatterns pattern in Enum.GetValues(typeof(PickupPatterns)))
                {
                    availablePatterns.Add(pattern, EnumHelper.GetDescription(pattern));
                }
                return availablePatterns;
            }
        }

        public Dictionary<MicActions, string> AvailableMicActions
        {
            get
            {
                // Each read returns a fresh dictionary of every action and its description.
                Dictionary<MicActions, string> availableActions = new Dictionary<MicActions, string>();
                foreach (MicActions action in Enum.GetValues(typeof(MicActions)))
                {
                    availableActions.Add(action, EnumHelper.GetDescription(action));
                }
                return availableActions;
            }
        }

        public Dictionary<LowPassFilterValues, string> AvailableLowPassFilters
        {
            get
            {
                Dictionary<LowPassFilterValues, string> availableFilters = new Dictionary<LowPassFilterValues, string>();
                foreach (LowPassFilterValues filter in Enum.GetValues(typeof(LowPassFilterValues)))
                {
                    // SevenKHz, the LowPassFilter default, is skipped, so it never appears as a
                    // choice.
                    if (filter != LowPassFilterValues.SevenKHz)
                    {
                        availableFilters.Add(filter, EnumHelper.GetDescription(filter));
                    }
                }
                return availableFilters;
            }
        }

        public Dictionary<HighPassFilterValues, string> AvailableHighPassFilters
        {
            get
            {
                Dictionary<HighPassFilterValues, string> availableFilters = new Dictionary<HighPassFilterValues, string>();
                foreach (HighPassFilterValues filter in Enum.GetValues(typeof(HighPassFilterValues)))
                {
                    // EightyHz, the HighPassFilter default, is skipped, so it never appears as a
                    // choice.
                    if (filter != HighPassFilterValues.EightyHz)
                    {
                        availableFilters.Add(filter, EnumHelper.GetDescription(filter));
                    }
                }
                return availableFilters;
            }
        }

        private void audioSetting_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Works only on the child controls through HandleEnabledChange; the InputIsEnabled
        /// property is not written here.
        /// </summary>
        private void ToggleButtonEnable_Checked(object sender, RoutedEventArgs e)
        {
            HandleEnabledChange(true);
        }

        private void ToggleButtonEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleEnabledChange(false);
        }

        /// <summary>
        /// SelectedValue is null when nothing is selected; MicType then stays as it is, but the
        /// enable rules are still re-applied.
        /// </summary>
        private void ComboBoxInputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBoxInputType.SelectedValue != null)
            {
                // The selected value is converted through the mixer's P306AudioInputTypes before
                // becoming an AudioInputTypes.
                MicType = (AudioInputTypes)(P306Mixer.P306AudioInputTypes)ComboBoxInputType.SelectedValue;
            }
            // Runs after MicType is updated so the Wired check sees the new type.
            HandleDropDownChange();
        }

        /// <summary>
        /// Applies the Wired-only rule after a type change. Example: enabled with Wireless turns
        /// pattern, action and record status off, and enabled with Wired turns them on. When the
        /// input is disabled, HandleEnabledChange(false) turns all controls off, so a type change
        /// cannot re-enable them.
        /// </summary>
        private void HandleDropDownChange()
        {
            if (InputIsEnabled)
            {
                if (MicType != AudioInputTypes.Wired)
                {
                    ComboBoxMicPattern.IsEnabled = false;
                    ComboBoxInputAction.IsEnabled = false;
                    ToggleButtonRecordStatus.IsEnabled = false;
                }
                else
                {
                    ComboBoxMicPattern.IsEnabled = true;
                    ComboBoxInputAction.IsEnabled = true;
                    ToggleButtonRecordStatus.IsEnabled = true;
                }
            }
            else
            {
                HandleEnabledChange(false);
            }
            
        }

        /// <summary>
        /// Writes the user's pattern back into MicPattern; a null selection leaves it unchanged.
        /// </summary>
        private void ComboBoxMicPattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBoxMicPattern.SelectedValue != null)
            {
                MicPattern = (PickupPatterns)ComboBoxMicPattern.SelectedValue;
            }
            
        }

        /// <summary>
        /// Writes the user's action back into ButtonAction; a null selection leaves it unchanged.
        /// </summary>
        private void ComboBoxInputAction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBoxInputAction.SelectedValue != null)
            {
                ButtonAction = (MicActions)ComboBoxInputAction.SelectedValue;
            }
            
        }

        /// <summary>
        /// Switches the label, type and both filter controls with value. Pattern, action and record
        /// status are switched on only when value is true and MicType is Wired. Example: value true
        /// with MicType Wireless leaves those three off, and value false turns everything off
        /// whatever the type.
        /// </summary>
        private void HandleEnabledChange(bool value)
        {
            LabelDisplayText.IsEnabled = value;
            ComboBoxInputType.IsEnabled = value;
            ComboBoxLowPassFilter.IsEnabled = value;
            ComboBoxHighPassFilter.IsEnabled = value;
            if (value)
            {
                if (MicType == AudioInputTypes.Wired)
                {
                    ComboBoxMicPattern.IsEnabled = value;
                    ComboBoxInputAction.IsEnabled = value;
                    ToggleButtonRecordStatus.IsEnabled = value;
                }
                else
                {
                    ComboBoxMicPattern.IsEnabled = false;
                    ComboBoxInputAction.IsEnabled = false;
                    ToggleButtonRecordStatus.IsEnabled = false;
                }
            }
            else
            {
                ComboBoxMicPattern.IsEnabled = value;
                ComboBoxInputAction.IsEnabled = value;
                ToggleButtonRecordStatus.IsEnabled = value;
            }
        }

        /// <summary>
        /// Both toggle events pass the toggle's current state, so checking and unchecking share one
        /// path into HandleRecordChange.
        /// </summary>
        private void ToggleButtonRecordStatus_Checked(object sender, RoutedEventArgs e)
        {
            HandleRecordChange(ToggleButtonRecordStatus.IsChecked);
        }

        private void ToggleButtonRecordStatus_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleRecordChange(ToggleButtonRecordStatus.IsChecked);
        }

        /// <summary>
        /// Mirrors value onto the toggle. On the first call only, it selects the drop-down entries
        /// for MicType, MicPattern and ButtonAction when they still hold their registered defaults
        /// of Wireless, Shotgun and Record. Those defaults never raise their change callbacks, so
        /// without this step those drop-downs would get no selection from the properties.
        /// </summary>
        private void HandleRecordChange(bool value)
        {
            ToggleButtonRecordStatus.IsChecked = value;
            if (loading)
            {
                if (MicType == AudioInputTypes.Wireless)
                {
                    ComboBoxInputType.SelectedValue = AudioInputTypes.Wireless.ToString();
                }
                if (MicPattern == PickupPatterns.Shotgun)
                {
                    ComboBoxMicPattern.SelectedValue = PickupPatterns.Shotgun.ToString();
                }
                if (ButtonAction == MicActions.Record)
                {
                    ComboBoxInputAction.SelectedValue = MicActions.Record.ToString();
                }
                // Cleared here so later record changes only update the toggle.
                loading = false;
            }
        }

        /// <summary>
        /// Only non-null selections are stored; clearing the drop-down leaves LowPassFilter
        /// unchanged.
        /// </summary>
        private void ComboBoxLowPassFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBoxLowPassFilter.SelectedValue != null)
            {
                LowPassFilter = (LowPassFilterValues)ComboBoxLowPassFilter.SelectedValue;
            }

        }

        /// <summary>
        /// Only non-null selections are stored; clearing the drop-down leaves HighPassFilter
        /// unchanged.
        /// </summary>
        private void ComboBoxHighPassFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBoxHighPassFilter.SelectedValue != null)
            {
                HighPassFilter = (HighPassFilterValues)ComboBoxHighPassFilter.SelectedValue;
            }
        }

        /// <summary>
        /// Fills the five drop-downs before base.OnInitialized raises the Initialized event, so
        /// handlers of that event see populated lists. Each ItemsSource gets a fresh dictionary
        /// from the matching Available property.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            ComboBoxInputType.ItemsSource = AvailableInputTypes;
            ComboBoxInputAction.ItemsSource = AvailableMicActions;
            ComboBoxMicPattern.ItemsSource = AvailableMicPatterns;
            ComboBoxLowPassFilter.ItemsSource = AvailableLowPassFilters;
            ComboBoxHighPassFilter.ItemsSource = AvailableHighPassFilters;
            base.OnInitialized(e);
        }
    }
}
