namespace EVTEVO.P306Tool.ViewModels
{
    // system directives -------------------------------------------
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Windows.Input;
    using System.Windows;
    using System.Windows.Media;

    // third party directives
    using Caliburn.Micro;

    // evtevo directives
    using EVTEVO.Audio.ThesyconManaged;
    using EVTEVO.Mixers;
    using EVTEVO.Mixers.HIDMixers;
    using EVTEVO.Mixers.P306;
    using EVTEVO.P306Tool.Commands;
    using EVTEVO.P306Tool.Models;
    using EVTEVO.P306Tool.SupportFiles;

    /// <summary>
    /// Manipulates data for display and user to select files to load and 
    /// configure application preferences and output settings
    /// </summary>
    public class MasterOptionsViewModel : Conductor<object>, IDisposable
    {
        #region Private Members
        private AudioDevice device;
        private ThesyconSDKWrapper thesyconWrapper;
        private List<MicrophoneSettingsWrapper> micSettingWrappers;
        private List<OutputSettingsWrapper> outputSettingWrappers;
        private bool isDemoModeRunning;
        private bool profileTabSelected                         = false;
        private bool selectInputs                               = false;
        /// <summary>
        /// The group starts hidden, but wrappers keep their own ShowAdvanced until
        /// AdvancedVisibility is first assigned.
        /// </summary>
        private Visibility advancedGroupVisibility              = Visibility.Hidden;
        private string mixerFirmwareUpdatePath                  = string.Empty;
        private bool canUseTabs                                 = true;
        private Visibility progressBarVisibility                = Visibility.Collapsed;
        private double updateProgress;
        /// <summary>
        /// This initial value is not sent to the driver; it only stands until InitialBufferSetting
        /// reads the current size.
        /// </summary>
        private ThesyconSDKWrapper.ASIOBufferSizes testBufferSize = ThesyconSDKWrapper.ASIOBufferSizes.Samples64;
        private string updateStatusString                       = string.Empty;
        private Brush updateStatusColor                         = (new BrushConverter().ConvertFromString("Black") as SolidColorBrush);
        private Visibility updateStatusVisibility               = Visibility.Collapsed;
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_device">AudioDevice with properties to manipulate</param>
        /// <param name="_thesyWrapper">COM wrapper to execute methods on the device</param>
        public MasterOptionsViewModel(AudioDevice _device, ThesyconSDKWrapper _thesyWrapper)
        {
            // The device must be assigned before the firmware version is read and the wrappers are
            // built. Its Profile must be non-null, or CreateWrappers throws
            // NullReferenceException.
            this.device = _device;
            this.thesyconWrapper = _thesyWrapper;
            this.CurrentFirmware = this.device.FirmwareVersion;

            this.CreateCommands();
            this.CreateWrappers();
        }
        #endregion Constructor

        #region Public Members

        #region Advanced Tab UI

        /// <summary>
        /// Gets or sets the serial set on the mixer
        /// </summary>
        public int MixerSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the record button brightness value
        /// </summary>
        public int RecordBrightness
        {
            get { return this.device.Profile.MicrophoneColors.RecordBrightness; }
            set
            {
                this.device.Profile.MicrophoneColors.RecordBrightness = value;
                NotifyOfPropertyChange(() => this.RecordBrightness);
            }
        }

        /// <summary>
        /// Gets or sets the audio release time on a single device
        /// </summary>
        public int AudioReleaseTime
        {
            get { return this.device.Profile.AdvancedConfiguration.AudioReleaseTime; }
            set
            {
                this.device.Profile.AdvancedConfiguration.AudioReleaseTime = value;
                NotifyOfPropertyChange(() => this.AudioReleaseTime);
            }
        }

        /// <summary>
        /// Gets or sets the microphone activation on a single device
        /// </summary>
        public int MicrophoneActivationLevel
        {
            get { return this.device.Profile.AdvancedConfiguration.MicrophoneActivationLevel; }
            set
            {
                this.device.Profile.AdvancedConfiguration.MicrophoneActivationLevel = value;
                NotifyOfPropertyChange(() => this.MicrophoneActivationLevel);
            }
        }

        /// <summary>
        /// Gets or sets the audio release speed on a single device
        /// </summary>
        public int AudioReleaseSpeed
        {
            get { return this.device.Profile.AdvancedConfiguration.AudioReleaseSpeed; }
            set
            {
                this.device.Profile.AdvancedConfiguration.AudioReleaseSpeed = value;
                NotifyOfPropertyChange(() => this.AudioReleaseSpeed);
            }
        }

        /// <summary>
        /// Gets or sets the PA inactive (low) value on a single device
        /// </summary>
        public int PAInactiveLow
        {
            get { return this.device.Profile.AdvancedConfiguration.PAInactiveGainLow; }
            set
            {
                this.device.Profile.AdvancedConfiguration.PAInactiveGainLow = value;
                NotifyOfPropertyChange(() => this.PAInactiveLow);
            }
        }

        /// <summary>
        /// Gets or sets the PA inactive (high) value on a single device
        /// </summary>
        public int PAInactiveHigh
        {
            get { return this.device.Profile.AdvancedConfiguration.PAInactiveGainHigh; }
            set
            {
                this.device.Profile.AdvancedConfiguration.PAInactiveGainHigh = value;
                NotifyOfPropertyChange(() => this.PAInactiveHigh);
            }
        }

        /// <summary>
        /// Gets or sets the noise floor value on a single device
        /// </summary>
        public int NoiseFloor
        {
            get { return this.device.Profile.AdvancedConfiguration.NoiseFloor; }
            set
            {
                this.device.Profile.AdvancedConfiguration.NoiseFloor = value;
                NotifyOfPropertyChange(() => this.NoiseFloor);
            }
        }

        /// <summary>
        /// Gets or sets the Common Mode Rejection Value on a single device
        /// </summary>
        public int CommonModeRejection
        {
            get { return this.device.Profile.AdvancedConfiguration.CommonModeRejection; }
            set
            {
                this.device.Profile.AdvancedConfiguration.CommonModeRejection = value;
                NotifyOfPropertyChange(() => this.CommonModeRejection);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether audio block marker is turned on
        /// </summary>
        public bool AudioBlockMarkerEnabled
        {
            // The device stores this flag as a Visibility. Hidden or Collapsed both read as false,
            // and false is always written back as Hidden.
            get { return (this.device.AudioBlockMarkerEnable == Visibility.Visible) ? true : false; }
            set
            {
                this.device.AudioBlockMarkerEnable = (value) ? Visibility.Visible : Visibility.Hidden;
                NotifyOfPropertyChange(() => this.AudioBlockMarkerEnabled);
            }
        }

        /// <summary>
        /// Gets or sets the Audio Buffer Size
        /// </summary>
        public ThesyconSDKWrapper.ASIOBufferSizes SelectedBufferSize
        {
            get
            {
                return this.testBufferSize;
            }

            set
            {
                this.testBufferSize = value;
                // Every assignment, including the one made by InitialBufferSetting, applies the
                // size to the driver straight away.
                this.thesyconWrapper.SetCurrentASIOBufferSize(value);
                NotifyOfPropertyChange(() => this.SelectedBufferSize);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether on old version is loaded
        /// and if the upgrade button should be active
        /// </summary>
        public bool HasOldFirmware { get; set; }
        #endregion Advanced TabUI

        #region Microphone Colors UI

        /// <summary>
        /// Gets or sets a value indicating whether red is seleted as the record color
        /// </summary>
        public bool RedRecordingIndicator
        {
            get
            {
                return this.GetColor("Red");
            }

            set
            {
                this.device.Profile.MicrophoneColors.RecordColor = this.SetColor("Red", value);
                NotifyOfPropertyChange(() => this.RedRecordingIndicator);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether green is seleted as the record color
        /// </summary>
        public bool GreenRecordingIndicator
        {
            get
            {
                return this.GetColor("Green");
            }

            set
            {
                this.device.Profile.MicrophoneColors.RecordColor = this.SetColor("Green", value);
                NotifyOfPropertyChange(() => this.GreenRecordingIndicator);
            }
        }
        #endregion Microphone Colors UI

        #region Firmware Upgrade UI
        /// <summary>
        /// Gets or sets a value indicating whether performing a firmware update is in progress
        /// </summary>
        public bool CanUseTabPages
        {
            get { return this.canUseTabs; }
            set
            {
                this.canUseTabs = value;
                NotifyOfPropertyChange(() => this.CanUseTabPages);
                // HasOldFirmware is also raised here so that bindings on it are re-read whenever
                // the tab lock changes.
                NotifyOfPropertyChange(() => this.HasOldFirmware);
            }
        }
        #endregion Firmware Upgrade UI

        #region Page State
        /// <summary>
        /// Gets or sets a value indicating whether Microphone Tab is selected
        /// </summary>
        public bool InputSelected
        {
            get { return this.selectInputs; }
            set
            {
                this.selectInputs = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Profile Tab is selected
        /// </summary>
        public bool ProfileSelected
        {
            get { return this.profileTabSelected; }
            set
            {
                this.profileTabSelected = value;
            }
        }

        /// <summary>
        /// Gets or sets current Firmware
        /// </summary>
        public string CurrentFirmware { get; set; }

        /// <summary>
        /// Gets or sets the path to the file with the mixers firmware
        /// </summary>
        public string FirmwarePath
        {
            get { return this.mixerFirmwareUpdatePath; }
            set
            {
                this.mixerFirmwareUpdatePath = value;
                NotifyOfPropertyChange(() => this.FirmwarePath);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if that firmware was successfully updated
        /// </summary>
        public string UpdateStatusCompleteString
        {
            get { return this.updateStatusString; }
            set
            {
                this.updateStatusString = value;
                NotifyOfPropertyChange(() => this.UpdateStatusCompleteString);
            }
        }
        #endregion Page State

        #region Open/Save File Paths
        /// <summary>
        /// Gets the path where the open file was selected
        /// </summary>
        public string OpenFilePath { get; private set; }

        /// <summary>
        /// Gets the path where the save file will be
        /// </summary>
        public string SaveFilePath { get; private set; }
        #endregion Open/Save File Paths

        #region Visibility Properties
        /// <summary>
        /// Gets or sets a value indicating whether firmware update progress bar should show
        /// </summary>
        public Visibility ShowUpdateProgress
        {
            get { return this.progressBarVisibility; }
            set
            {
                this.progressBarVisibility = value;
                NotifyOfPropertyChange(() => this.ShowUpdateProgress);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the firmware update status should show
        /// </summary>
        public Visibility UpdateStatusCompleteVisibility
        {
            get { return this.updateStatusVisibility; }
            set
            {
                this.updateStatusVisibility = value;
                NotifyOfPropertyChange(() => this.UpdateStatusCompleteVisibility);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show advanced controls for gain and souce selected
        /// </summary>
        public Visibility AdvancedVisibility
        {
            get { return this.advancedGroupVisibility; }
            set
            {
                this.advancedGroupVisibility = value;
                // The new value is pushed into every wrapper, and the change notification for this
                // property is raised inside MakeVisibilityChanges.
                this.MakeVisibilityChanges(value);
            }
        }
        #endregion Visibility Properties

        /// <summary>
        /// Gets or sets update progress
        /// </summary>
        public double UpdateProgress
        {
            get { return this.updateProgress; }
            set
            {
                this.updateProgress = value;
                NotifyOfPropertyChange(() => this.UpdateProgress);
            }
        }

        /// <summary>
        /// Gets or sets update status string color
        /// </summary>
        public Brush UpdateStatusCompleteColor
        {
            get { return this.updateStatusColor; }
            set
            {
                this.updateStatusColor = value;
                NotifyOfPropertyChange(() => this.UpdateStatusCompleteColor);
            }
        }

        #region Stereo Settings Accessors
        /// <summary>
        /// Gets or sets the first input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl1
        {
            get { return this.micSettingWrappers[0]; }
            set { this.micSettingWrappers[0] = value; }
        }

        /// <summary>
        /// Gets or sets the second input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl2
        {
            get { return this.micSettingWrappers[1]; }
            set { this.micSettingWrappers[1] = value; }
        }

        /// <summary>
        /// Gets or sets the third input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl3
        {
            get { return this.micSettingWrappers[2]; }
            set { this.micSettingWrappers[2] = value; }
        }

        /// <summary>
        /// Gets or sets the fourth input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl4
        {
            get { return this.micSettingWrappers[3]; }
            set { this.micSettingWrappers[3] = value; }
        }

        /// <summary>
        /// Gets or sets the fifth input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl5
        {
            get { return this.micSettingWrappers[4]; }
            set { this.micSettingWrappers[4] = value; }
        }

        /// <summary>
        /// Gets or sets the sixth input source object
        /// </summary>
        public MicrophoneSettingsWrapper InputControl6
        {
            get { return this.micSettingWrappers[5]; }
            set { this.micSettingWrappers[5] = value; }
        }

        /// <summary>
        /// Gets or sets the first Output source object
        /// </summary>
        public OutputSettingsWrapper OutputControl1
        {
            get { return this.outputSettingWrappers[0]; }
            set { this.outputSettingWrappers[0] = value; }
        }

        /// <summary>
        /// Gets or sets the second Output source object
        /// </summary>
        public OutputSettingsWrapper OutputControl2
        {
            get { return this.outputSettingWrappers[1]; }
            set { this.outputSettingWrappers[1] = value; }
        }

        /// <summary>
        /// Gets or sets the third Output source object
        /// </summary>
        public OutputSettingsWrapper OutputControl3
        {
            get { return this.outputSettingWrappers[2]; }
            set { this.outputSettingWrappers[2] = value; }
        }

        /// <summary>
        /// Gets or sets the fourth Output source object
        /// </summary>
        public OutputSettingsWrapper OutputControl4
        {
            get { return this.outputSettingWrappers[3]; }
            set { this.outputSettingWrappers[3] = value; }
        }

        /// <summary>
        /// Gets or sets the headphone setting wrapper
        /// </summary>
        public OutputSettingsWrapper HeadphoneOutputControl
        {
            get { return this.outputSettingWrappers[4]; }
            set { this.outputSettingWrappers[4] = value; }
        }
        #endregion Stereo Settings

        #region Command Can Execute Properties
        /// <summary>
        /// Gets a value indicating whether command has anything to change to default value
        /// </summary>
        public bool CanResetAdvanced
        {
            get
            {
                // A missing profile disables reset; the comparisons below would dereference it.
                if (this.device.Profile == null)
                {
                    return false;
                }

                EVTEVO.Mixers.P306.Advanced defaultData = EVTEVO.Mixers.P306.AdvancedSettings.GetDefaultObject().ConvertToClass();

                // The whole && chain is evaluated before ?: takes effect. The result is true only
                // when at least one advanced value differs from its default, so the reset button
                // is disabled when everything is already at default.
                return
                    this.AudioReleaseTime == defaultData.AudioReleaseTime &&
                    this.MicrophoneActivationLevel == defaultData.MicrophoneActivationLevel &&
                    this.AudioReleaseSpeed == defaultData.AudioReleaseSpeed &&
                    this.PAInactiveLow == defaultData.PAInactiveGainLow &&
                    this.PAInactiveHigh == defaultData.PAInactiveGainHigh &&
                    this.NoiseFloor == defaultData.NoiseFloor &&
                    this.CommonModeRejection == defaultData.CommonModeRejection
                    ? false
                    : true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether FirmwarePath is has been set by user
        /// </summary>
        public bool CanUpdateFirmware
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.FirmwarePath) ? false : true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether browse firmware button can be pressed again
        /// </summary>
        public bool CanBrowseForFirmware
        {
            // Browsing and updating are complements: once a firmware path is chosen, browsing is
            // disabled and updating is enabled.
            get { return string.IsNullOrWhiteSpace(this.FirmwarePath); }
        }

        /// <summary>
        /// Gets a value indicating whether to open the browse dialog for user to 
        /// select file to open
        /// </summary>
        public bool CanBrowseForOpenProfile
        {
            get
            {
                // Browsing for an open file is enabled only while no open path is pending.
                return string.IsNullOrWhiteSpace(this.OpenFilePath) ? true : false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether command can open a configuration file
        /// </summary>
        public bool CanOpenProfile
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.OpenFilePath);
            }
        }

        /// <summary>
        /// Gets a value indicating whether to open browse dialog for user to select
        /// a place to save the profile to
        /// </summary>
        public bool CanBrowseForSaveProfile
        {
            get
            {
                // Browsing for a save location is enabled only while no save path is pending.
                return string.IsNullOrWhiteSpace(this.SaveFilePath) ? true : false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether command is allowed to execute when save path is set
        /// </summary>
        public bool CanSaveProfile
        {
            get { return !string.IsNullOrWhiteSpace(this.SaveFilePath); }
        }

        /// <summary>
        /// Gets a value indicating whether command is allowed to execute when no paths are set
        /// </summary>
        public bool CanUseDemoOrReset
        {
            get
            {
                // Demo mode and profile reset are only offered while neither an open nor a save
                // path is pending.
                return string.IsNullOrWhiteSpace(this.OpenFilePath) && string.IsNullOrWhiteSpace(this.SaveFilePath)
                    ? true
                    : false;
            }
        }
        #endregion Command Can Execute Properties
        #endregion Public Members

        #region Commands
        /// <summary>
        /// Gets the reset command
        /// </summary>
        public ICommand ResetCommand { get; private set; }

        /// <summary>
        /// Returns all adavanced setting controls to default values
        /// </summary>
        public void SaveResetAdvanced()
        {
            // Each assignment goes through its property setter, so the profile is updated and
            // change notifications are raised field by field.
            EVTEVO.Mixers.P306.Advanced defaultData = EVTEVO.Mixers.P306.AdvancedSettings.GetDefaultObject().ConvertToClass();
            this.AudioReleaseTime = defaultData.AudioReleaseTime;
            this.MicrophoneActivationLevel = defaultData.MicrophoneActivationLevel;
            this.AudioReleaseSpeed = defaultData.AudioReleaseSpeed;
            this.PAInactiveLow = defaultData.PAInactiveGainLow;
            this.PAInactiveHigh = defaultData.PAInactiveGainHigh;
            this.NoiseFloor = defaultData.NoiseFloor;
            this.CommonModeRejection = defaultData.CommonModeRejection;
        }

        /// <summary>
        /// Gets the browse firmware command
        /// </summary>
        public ICommand BrowseFirmwareCommand { get; private set; }

        /// <summary>
        /// Lets the user select the firmware file to upload
        /// </summary>
        public void SetFirmwarePath()
        {
            var ofd = new Microsoft.Win32.OpenFileDialog()
            {
                Filter          = "P306 BIN|*.bin",
                Title           = "Open P306 Firmware",
                Multiselect     = false,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };

            bool? result = ofd.ShowDialog();
            // result == true already implies HasValue, so the file name is taken only when the
            // user confirmed the dialog.
            if (result == true && result.HasValue == true)
            {
                this.FirmwarePath = ofd.FileName;
            }
        }

        /// <summary>
        /// Gets the update firmware command
        /// </summary>
        public ICommand UpdateFirmwareCommand { get; private set; }

        /// <summary>
        /// Uses the mixer wrapper to update the firmware
        /// </summary>
        public void UpdateFirmware()
        {
            // Writing the fields directly and then raising both notifications shows the progress
            // bar and locks the tabs before the upload call is made.
            this.progressBarVisibility = Visibility.Visible;
            this.canUseTabs = false;
            NotifyOfPropertyChange(() => this.ShowUpdateProgress);
            NotifyOfPropertyChange(() => this.CanUseTabPages);

            this.thesyconWrapper.UploadFirmware(this.FirmwarePath);
        }

        /// <summary>
        /// Gets the browse open file command
        /// </summary>
        public ICommand BrowseOpenCommand { get; private set; }

        /// <summary>
        /// Browse computer to find the profile file to open
        /// </summary>
        public void SetOpenPath()
        {
            // Choosing an open file clears any pending save path, so at most one of the two paths
            // is set. If the dialog is cancelled, the save path stays cleared and the open path
            // keeps its old value.
            this.SaveFilePath = string.Empty;
            NotifyOfPropertyChange(() => this.SaveFilePath);

            var ofd = new Microsoft.Win32.OpenFileDialog()
            {
                Filter          = "P306 Configuration P306|*.p306",
                Title           = "Open P306 Profile",
                Multiselect     = false,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };

            bool? result = ofd.ShowDialog();
            if (result == true && result.HasValue == true)
            {
                this.OpenFilePath = ofd.FileName;
                NotifyOfPropertyChange(() => this.OpenFilePath);
            }
        }

        /// <summary>
        /// Gets the command to open the user selected file
        /// </summary>
        public ICommand OpenProfileCommand { get; private set; }

        /// <summary>
        /// User selects a configuration file to open and the configuration of the selected
        /// mixer is replaced by that file
        /// </summary>
        public void OpenUserProfile()
        {
            SupportFiles.ReadXML readFile = new SupportFiles.ReadXML();
            device.Profile = readFile.ReadIn(this.OpenFilePath);

            // A file that reads back as null falls back to the default profile. The return stops
            // HandleProfileChange from running a second time, because SetDefaultUserProfile
            // already calls it.
            if (device.Profile == null)
            {
                this.SetDefaultUserProfile();
                return;
            }

            this.HandleProfileChange();
        }

        /// <summary>
        /// Gets the browse save command
        /// </summary>
        public ICommand BrowseSaveCommand { get; private set; }

        /// <summary>
        /// Browse computer to find path to save profile to
        /// </summary>
        public void SetSavePath()
        {
            // Choosing a save location clears any pending open path, so at most one of the two
            // paths is set. Cancelling leaves the open path cleared.
            this.OpenFilePath = string.Empty;
            NotifyOfPropertyChange(() => this.OpenFilePath);

            var ofd = new Microsoft.Win32.SaveFileDialog()
            {
                Filter           = "P306 Configuration P306|*.p306",
                Title            = "Save P306 Profile",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };

            bool? result = ofd.ShowDialog();
            if (result == true && result.HasValue == true)
            {
                this.SaveFilePath = ofd.FileName;
                NotifyOfPropertyChange(() => this.SaveFilePath);
            }
        }

        /// <summary>
        /// Gets the save profile command
        /// </summary>
        public ICommand SaveProfileCommand { get; private set; }

        /// <summary>
        /// Writes the configuration on the mixer out to a file
        /// </summary>
        public void SaveUserProfile()
        {
            if (!string.IsNullOrEmpty(this.SaveFilePath))
            {
               try
                {
                    // Constructing WriteXML performs the write. The path is cleared only when no
                    // exception is thrown, so a failed save leaves the path set and the save
                    // command enabled.
                    SupportFiles.WriteXML write = new SupportFiles.WriteXML(device.Profile, this.SaveFilePath);
                    this.SaveFilePath = string.Empty;
                    NotifyOfPropertyChange(() => this.SaveFilePath);
                }
               catch (Exception ex)
               {
                   MessageBox.Show("The profile could not be saved: " + ex.Message, "Save P306 Profile", MessageBoxButton.OK, MessageBoxImage.Error);
               }
            }
        }

        /// <summary>
        /// Gets the demo mode command
        /// </summary>
        public ICommand DemoModeCommand { get; private set; }

        /// <summary>
        /// Toggles demo mode on the mixer
        /// </summary>
        public void SetDemoMode()
        {
            // The flag starts false, so the first call enables demo mode. The state is tracked
            // only here; the mixer is never read back. Device.Mixer must derive from HIDMixerBase
            // or the cast throws InvalidCastException.
            this.isDemoModeRunning = !this.isDemoModeRunning;
            ((HIDMixerBase)device.Mixer).EnableDemoMode(isDemoModeRunning);
        }

        /// <summary>
        /// Gets the command to reset profile to default setting
        /// </summary>
        public ICommand ResetProfileCommand { get; private set; }

        /// <summary>
        /// Resets profile settings to default on device
        /// </summary>
        public void SetDefaultUserProfile()
        {
             // After loading the defaults, mix-minus 2 on output 2 and mix-minus 3 on output 3 are
             // enabled, and the headphone global mute is turned on. This requires at least four
             // outputs, each with at least four attenuations.
             device.Profile = P306Profile.GetDefaultProfile();

            device.Profile.AudioOutputs[2].MixMinusAttenuations[2].IsEnabled                = true;
            device.Profile.AudioOutputs[3].MixMinusAttenuations[3].IsEnabled                = true;
            device.Profile.HeadphoneOutput.GlobalMuteEnabled = true;

            // Every profile replacement is pushed to the device through this method.
            this.HandleProfileChange();
        }
        #endregion Commands

        #region Public Methods
        /// <summary>
        /// Sets the audio block marker in mixer driver to show 
        /// </summary>
        public void SetAudioBlockMarker()
        {
            this.AudioBlockMarkerEnabled = !this.AudioBlockMarkerEnabled;
        }

        /// <summary>
        /// Gets a dictionary of the available audio buffer sizes and formaters for a 
        /// cleaner display
        /// </summary>
        public Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string> AvailableBufferSizes
        {
            get
            {
                Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string> divertedSizes = new Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string>();

                // Enum.GetValues returns one entry per declared member, so two members sharing a
                // numeric value would make Add throw on the duplicate key. The dictionary is
                // rebuilt on every read of this property.
                foreach (ThesyconSDKWrapper.ASIOBufferSizes value in Enum.GetValues(typeof(ThesyconSDKWrapper.ASIOBufferSizes)))
                {
                    if (value != ThesyconSDKWrapper.ASIOBufferSizes.Auto)
                    {
                        // Splitting on every 's' and then using only the first two pieces turns a
                        // description "12s34" into "34 12s". A description with no 's' in it
                        // leaves parsed with one element, so parsed[1] throws
                        // IndexOutOfRangeException.
                        string[] parsed = value.GetDescription().Split('s');
                        string cleanDisplay = parsed[1] + " " + parsed[0] + "s";
                        divertedSizes.Add(value, cleanDisplay);
                    }
                    else
                    {
                        // Auto has no sample count to reformat, so it is shown by its member name.
                        divertedSizes.Add(value, value.ToString());
                    }
                }

                return divertedSizes;
            }
        }

        /// <summary>
        /// Gets the optimal click-and-go latency the DAW is using
        /// after building audio graph
        /// </summary>
        public void InitialBufferSetting()
        {
            try
            {
                // The setter is used so that the size read from the driver is also written back
                // through SetCurrentASIOBufferSize and the view is notified. On any exception the
                // field keeps its initial Samples64.
                this.SelectedBufferSize = (ThesyconSDKWrapper.ASIOBufferSizes)thesyconWrapper.GetCurrentASIOBufferSize();
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Sets the visible string that indicates the update process result and 
        /// changes the font color
        /// </summary>
        /// <param name="value">Firmware code returned</param>
        public void SetFirmwareStatus(int value)
        {
            // Only 0 counts as failure; any other return code, including a negative one, is
            // reported as completed.
            if (value == 0)
            {
                this.UpdateStatusCompleteString = "Fail";
                this.UpdateStatusCompleteColor = (new BrushConverter().ConvertFromString("Red") as SolidColorBrush);
                this.UpdateStatusCompleteVisibility = Visibility.Visible;
            }
            else
            {
                this.UpdateStatusCompleteString = "Completed";
                this.UpdateStatusCompleteColor = (new BrushConverter().ConvertFromString("#FF0A79BF") as SolidColorBrush);
                this.UpdateStatusCompleteVisibility = Visibility.Visible;
            }

            // The setters above already raised these notifications, so these repeat them.
            NotifyOfPropertyChange(() => this.UpdateStatusCompleteString);
            NotifyOfPropertyChange(() => this.UpdateStatusCompleteColor);
            NotifyOfPropertyChange(() => this.UpdateStatusCompleteVisibility);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Instantiates all of the commands used on the options view
        /// </summary>
        private void CreateCommands()
        {
            this.ResetCommand               = new OptionsAdvancedResetCommand(this);
            this.BrowseFirmwareCommand      = new OptionsBrowseFirmwareCommand(this);
            this.UpdateFirmwareCommand      = new OptionsUpdateFirmwareCommand(this);
            this.BrowseOpenCommand          = new OptionsBrowseOpenProfileCommand(this);
            this.OpenProfileCommand         = new OptionsOpenProfileCommand(this);
            this.BrowseSaveCommand          = new OptionsBrowseSaveProfileCommand(this);
            this.SaveProfileCommand         = new OptionsSaveProfileCommand(this);
            this.DemoModeCommand            = new OptionsDemoModeCommand(this);
            this.ResetProfileCommand        = new OptionsDefaultProfileCommand(this);
        }

        /// <summary>
        /// Instantiates all the wrappers used to mainpulate data on the UI
        /// </summary>
        private void CreateWrappers()
        {
            this.micSettingWrappers = new List<MicrophoneSettingsWrapper>();
            this.outputSettingWrappers = new List<OutputSettingsWrapper>();

            // One input wrapper is made per profile input, and InputControl1 to InputControl6 and
            // MakeVisibilityChanges index up to 5. This assumes the profile has at least six
            // inputs.
            for (int i = 0; i < device.Profile.AudioInputs.Count; i++)
            {
                MicrophoneSettingsWrapper temp = new MicrophoneSettingsSource(device, i);
                micSettingWrappers.Add(temp);
            }

            for (int i = 0; i < device.Profile.AudioOutputs.Count; i++)
            {
                OutputSettingsWrapper temp = new OutputsSource(this.device, i);
                outputSettingWrappers.Add(temp);
            }

            // The headphone wrapper is appended after all outputs, so its index equals
            // AudioOutputs.Count. HeadphoneOutputControl reads index 4, which matches only when
            // the profile has exactly four outputs.
            OutputSettingsWrapper headphone = new HeadphoneSource(this.device);
            this.outputSettingWrappers.Add(headphone);
        }

        /// <summary>
        /// Determines if the selected enum matches values stored in the 
        /// currently selected profile and what property to return
        /// </summary>
        /// <param name="color">Selected color to compare</param>
        /// <returns>Boolean value of outcome</returns>
        private bool GetColor(string color)
        {
            // The comparison is ordinal and case-sensitive against the enum member name, so the
            // strings passed in must match RecordColors names exactly.
            return color.Equals(this.device.Profile.MicrophoneColors.RecordColor.ToString()) ? true : false;
        }

        /// <summary>
        /// Converts a boolean value if appropriate property is set in the bound UI and converts
        /// to an equivalent enum to update property in profile
        /// </summary>
        /// <param name="color">Name of property to convert</param>
        /// <param name="value">Boolean value if enum is set</param>
        /// <returns>Associated RecordColor to assign to profile</returns>
        private RecordColors SetColor(string color, bool value)
        {
            // Only two colours exist: unchecking Red selects Green, and any case not matched
            // below, including unchecking Green, selects Red.
            if (color.Equals("Red") && value)
            {
                return RecordColors.Red;
            }

            if (color.Equals("Red") && !value)
            {
                return RecordColors.Green;
            }

            if (color.Equals("Green") && value)
            {
                return RecordColors.Green;
            }

            return RecordColors.Red;
        }

        /// <summary>
        /// Changes the state of several UI control visibilities based on the
        /// selected tab page
        /// </summary>
        /// <param name="value">Current value of advanced visibility tab control</param>
        private void MakeVisibilityChanges(System.Windows.Visibility value)
        {
            // The counts 6 and 4 are fixed here rather than taken from the lists. The headphone
            // wrapper at index 4 of the output list is never given the advanced visibility.
            for (int i = 0; i < 6; i++)
            {
                this.micSettingWrappers[i].ShowAdvanced = value;

                if (i < 4)
                {
                    this.outputSettingWrappers[i].ShowAdvanced = value;
                }
            }

            NotifyOfPropertyChange(() => this.AdvancedVisibility);
            // The wrapper instances do not change, so these notifications are what make bindings
            // re-read each wrapper's ShowAdvanced.
            NotifyOfPropertyChange(() => this.InputControl1);
            NotifyOfPropertyChange(() => this.InputControl2);
            NotifyOfPropertyChange(() => this.InputControl3);
            NotifyOfPropertyChange(() => this.InputControl4);
            NotifyOfPropertyChange(() => this.InputControl5);
            NotifyOfPropertyChange(() => this.InputControl6);
            NotifyOfPropertyChange(() => this.OutputControl1);
            NotifyOfPropertyChange(() => this.OutputControl2);
            NotifyOfPropertyChange(() => this.OutputControl3);
            NotifyOfPropertyChange(() => this.OutputControl4);

            // Hiding the advanced group while the profile tab is selected moves the selection to
            // the input tab.
            if (this.profileTabSelected == true && this.AdvancedVisibility == Visibility.Hidden)
            {
                this.profileTabSelected = false;
                this.InputSelected = true;
                NotifyOfPropertyChange(() => this.InputSelected);
            }
        }

        /// <summary>
        /// Changes one profile variable which cascades into other events to update the device
        /// </summary>
        private void HandleProfileChange()
        {
            this.device.SaveProfile(1);
        }
        #endregion Private Methods

        #region Memory Management
        /// <summary>
        /// Clean up unmanaged memory on view model shutdown
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization follows the standard dispose pattern so that derived
            // classes with finalizers are not finalized again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing device for clean up
        /// </summary>
        /// <param name="disposing">Determines whether to call dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            // The device passed to the constructor is disposed here, so the caller must not use it
            // afterwards. Setting it to null makes a second Dispose call do nothing. Any property
            // that reads the device would throw NullReferenceException after this.
            if (disposing && this.device != null)
            {
                this.device.Dispose();
                this.device = null;
            }
        }
        #endregion Memory Management
    }
}
