/*
 * A Caliburn.Micro view model for an options screen that edits settings on one AudioDevice and
 * drives a firmware upload through a ThesyconSDKWrapper. The constructor stores both, copies the
 * device's firmware version, builds the command objects (each given this view model) and builds
 * six microphone settings wrappers exposed as InputControl1 to InputControl6. Browsing for a
 * profile to open clears the save path and browsing for a save path clears the open path, and the
 * Can properties derive which buttons apply from which path is blank. Opening or resetting a
 * profile replaces device.Profile and then persists it through device.SaveProfile, so
 * device.Profile is the state most members share.
 */
using Caliburn.Micro;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.Nimble;
using EVTEVO.NimbleTool.Commands;
using EVTEVO.NimbleTool.Models;
using EVTEVO.NimbleTool.SupportFiles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EVTEVO.NimbleTool.ViewModels
{
    // ************************************************************************
    public class OptionsViewModel : Conductor<object>
    {
        // ************************************************************************
        #region Fields

        private AudioDevice device;
        /// <summary>
        /// Used both to read and write the ASIO buffer size and to upload mixer firmware.
        /// </summary>
        private ThesyconSDKWrapper thesyconWrapper;
        /// <summary>
        /// Holds exactly six entries after CreateWrappers runs; list index 0 to 5 backs
        /// InputControl1 to InputControl6, so the constructor must build it before any of those
        /// properties is read.
        /// </summary>
        private IList<MicrophoneSettingsWrapper> micSettingWrappers;
        /// <summary>
        /// Cleared by MakeVisibilityChanges when the advanced group is hidden while this tab is
        /// active.
        /// </summary>
        private bool profileTabSelected;
        private bool selectInputs;
        private Visibility advancedGroupVisibility = Visibility.Hidden;
        private Visibility updateStatusVisibility = Visibility.Collapsed;
        private Visibility progressBarVisibility = Visibility.Collapsed;
        private double updateProgress;
        /// <summary>
        /// Starts black and is replaced with red or blue by SetFirmwareStatus once an update result
        /// arrives.
        /// </summary>
        private Brush updateStatusColor = new BrushConverter().ConvertFromString( "Black" ) as SolidColorBrush;
        /// <summary>
        /// Cached copy of SelectedBufferSize; it stays at 64 samples until InitialBufferSetting
        /// reads the driver's real value.
        /// </summary>
        private ThesyconSDKWrapper.ASIOBufferSizes testBufferSize = ThesyconSDKWrapper.ASIOBufferSizes.Samples64;
        /// <summary>
        /// While this is blank, CanUpdateFirmware is false and CanBrowseForFirmware is true.
        /// </summary>
        private string mixerFirmwareUpdatePath = string.Empty;
        private string updateStatusString = string.Empty;
        /// <summary>
        /// Set false by UpdateFirmware so the tab pages are locked while an upload is running.
        /// </summary>
        private bool canUseTabs = true;

        #endregion

        // ************************************************************************
        public OptionsViewModel(AudioDevice _device, ThesyconSDKWrapper _thesyWrapper)
        {
            // The device must be stored first, because the firmware version read and
            // CreateWrappers both dereference it.
            device = _device;
            thesyconWrapper = _thesyWrapper;

            CurrentFirmware = device.FirmwareVersion;

            CreateCommands();

            CreateWrappers();
        }

        // ************************************************************************
        #region Properties

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl1
        {
            get
            {
                return micSettingWrappers[0];
            }
            set
            {
                // Replaces the list entry without raising a property change, so a bound view keeps
                // showing the old wrapper until it rereads the property.
                micSettingWrappers[0] = value;
            }
        }

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl2
        {
            get
            {
                return micSettingWrappers[1];
            }
            set
            {
                micSettingWrappers[1] = value;
            }
        }

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl3
        {
            get
            {
                return micSettingWrappers[2];
            }
            set
            {
                micSettingWrappers[2] = value;
            }
        }

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl4
        {
            get
            {
                return micSettingWrappers[3];
            }
            set
            {
                micSettingWrappers[3] = value;
            }
        }

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl5
        {
            get
            {
                return micSettingWrappers[4];
            }
            set
            {
                micSettingWrappers[4] = value;
            }
        }

        // ************************************************************************
        public MicrophoneSettingsWrapper InputControl6
        {
            get
            {
                return micSettingWrappers[5];
            }
            set
            {
                micSettingWrappers[5] = value;
            }
        }

        // ************************************************************************
        public ThesyconSDKWrapper.ASIOBufferSizes SelectedBufferSize
        {
            get
            {
                return testBufferSize;
            }
            set
            {
                testBufferSize = value;
                // Every assignment is pushed to the driver, even when the value has not changed,
                // before the view is notified.
                thesyconWrapper.SetCurrentASIOBufferSize(value);

                NotifyOfPropertyChange(() => SelectedBufferSize);
            }
        }


        // ************************************************************************
        public Visibility AdvancedVisibility
        {
            get
            {
                return advancedGroupVisibility;
            }
            set
            {
                advancedGroupVisibility = value;

                // MakeVisibilityChanges raises the change notification for this property and may
                // also move the tab selection.
                MakeVisibilityChanges(value);
            }
        }

        // ************************************************************************
        public Visibility ShowUpdateProgress
        {
            get
            {
                return progressBarVisibility;
            }
            set
            {
                progressBarVisibility = value;
                NotifyOfPropertyChange(() => ShowUpdateProgress);
            }
        }

        // ************************************************************************
        public Visibility UpdateStatusCompleteVisibility
        {
            get
            {
                return updateStatusVisibility;
            }
            set
            {
                updateStatusVisibility = value;
                NotifyOfPropertyChange(() => UpdateStatusCompleteVisibility);
            }
        }

        // ************************************************************************
        public Brush UpdateStatusCompleteColor
        {
            get
            {
                return updateStatusColor;
            }
            set
            {
                updateStatusColor = value;
                NotifyOfPropertyChange(() => UpdateStatusCompleteColor);
            }
        }

        // ************************************************************************
        public bool InputSelected
        {
            get
            {
                return selectInputs;
            }
            set
            {
                // Raises no notification itself; MakeVisibilityChanges notifies for InputSelected
                // after it changes this.
                selectInputs = value;
            }
        }

        // ************************************************************************
        public bool ProfileSelected
        {
            get
            {
                return profileTabSelected;
            }
            set
            {
                profileTabSelected = value;
            }
        }

        // ************************************************************************
        public bool CanUseTabPages
        {
            get
            {
                return canUseTabs;
            }
            set
            {
                canUseTabs = value;
                NotifyOfPropertyChange( () => CanUseTabPages );
                // HasOldFirmware is an auto-property that never notifies on its own, so it is
                // refreshed here together with the tab lock.
                NotifyOfPropertyChange( () => HasOldFirmware );
            }
        }

        // ************************************************************************
        public bool HasOldFirmware { get; set; }

        // ************************************************************************
        public bool SoundNotificationEnabled
        {
            get
            {
                // Reads and writes only the profile's buzzer flag; sending the value to the mixer
                // happens in SetSoundNotification.
                return device.Profile.Buzzer.BuzzerEnabled;
            }
            set
            {
                device.Profile.Buzzer.BuzzerEnabled = value;
                NotifyOfPropertyChange(() => SoundNotificationEnabled );
            }
        }

        // ************************************************************************
        /// <summary>
        /// Wired is another name for EVTEVOMic, so each value is listed once.
        /// </summary>
        public IEnumerable<AudioInputTypes> AvailableInputTypes
        {
            // Enum.GetValues returns one entry per name, so names sharing a number appear twice
            // there and Distinct keeps a single copy of each value.
            get { return Enum.GetValues(typeof(AudioInputTypes)).Cast<AudioInputTypes>().Distinct(); }
        }

        // ************************************************************************
        public bool AudioBlockMarkerEnabled
        {
            get
            {
                // Only Visible maps to true; Hidden and Collapsed both read as false, and the
                // setter writes Hidden for false.
                if( device.AudioBlockMarkerEnable != Visibility.Visible )
                {
                    return false;
                }

                return true;
            }
            set
            {
                device.AudioBlockMarkerEnable = ( value ? Visibility.Visible : Visibility.Hidden );
                NotifyOfPropertyChange(() => AudioBlockMarkerEnabled);
            }
        }

        // ************************************************************************
        public string FirmwarePath
        {
            get
            {
                return mixerFirmwareUpdatePath;
            }
            set
            {
                mixerFirmwareUpdatePath = value;

                NotifyOfPropertyChange( () => FirmwarePath );
            }
        }

        // ************************************************************************
        public string CurrentFirmware { get; set; }

        // ************************************************************************
        public string OpenFilePath { get; private set; }

        // ************************************************************************
        public string SaveFilePath { get; private set; }

        // ************************************************************************
        public string UpdateStatusCompleteString
        {
            get
            {
                return updateStatusString;
            }
            set
            {
                updateStatusString = value;

                NotifyOfPropertyChange( () => UpdateStatusCompleteString );
            }
        }

        // ************************************************************************
        public double UpdateProgress
        {
            get
            {
                return updateProgress;
            }
            set
            {
                updateProgress = value;
                NotifyOfPropertyChange(() => UpdateProgress);
            }
        }

        // ************************************************************************
        public bool CanUpdateFirmware
        {
            get
            {
                // Whitespace-only paths count as blank, so updating is allowed only once a real
                // path has been chosen.
                if( string.IsNullOrWhiteSpace( FirmwarePath ) )
                {
                    return false;
                }

                return true;
            }
        }

        // ************************************************************************
        public bool CanBrowseForFirmware
        {
            get
            {
                // The exact opposite of CanUpdateFirmware: browsing is allowed only while no
                // firmware path is set.
                if( string.IsNullOrWhiteSpace( FirmwarePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        // ************************************************************************
        public bool CanBrowseForOpenProfile
        {
            get
            {
                // True while no open path is chosen; CanOpenProfile below is its complement.
                if( string.IsNullOrWhiteSpace( OpenFilePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        // ************************************************************************
        public bool CanOpenProfile
        {
            get
            {
                if( !string.IsNullOrWhiteSpace( OpenFilePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        // ************************************************************************
        public bool CanBrowseForSaveProfile
        {
            get
            {
                // True while no save path is chosen; CanSaveProfile below is its complement.
                if( string.IsNullOrWhiteSpace( SaveFilePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        // ************************************************************************
        public bool CanSaveProfile
        {
            get
            {
                if( !string.IsNullOrWhiteSpace( SaveFilePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        // ************************************************************************
        public bool CanUseReset
        {
            get
            {
                // Reset applies only when neither an open path nor a save path is pending.
                if( string.IsNullOrWhiteSpace( OpenFilePath ) && string.IsNullOrWhiteSpace( SaveFilePath ) )
                {
                    return true;
                }

                return false;
            }
        }

        #endregion


        // ************************************************************************
        private void mixer_SetBuzzerEnableReceived( object sender, BooleanResponseReceivedArgs e )
        {
            bool temp = e.BooleanValue;
        }

        // ************************************************************************
        private void CreateWrappers()
        {
            micSettingWrappers = new List<MicrophoneSettingsWrapper>();

            // Each wrapper is given the shared device and its zero-based input index, so wrapper 0
            // controls the first input.
            for( int i = 0; i < 6; i++ )
            {
                MicrophoneSettingsWrapper temp = new MicrophoneSettingsSource( device, i );
                micSettingWrappers.Add( temp );
            }
        }

        // ************************************************************************
        private void CreateCommands()
        {
            // Every command receives this view model, so all of them act through its public
            // methods and properties.
            BrowseFirmwareCommand = new OptionsBrowseFirmwareCommand( this );
            UpdateFirmwareCommand = new OptionsUpdateFirmwareCommand( this );

            BrowseOpenCommand = new OptionsBrowseOpenProfileCommand( this );
            OpenProfileCommand = new OptionsOpenProfileCommand( this );

            BrowseSaveCommand = new OptionsBrowseSaveProfileCommand( this );
            SaveProfileCommand = new OptionsSaveProfileCommand( this );

            ResetProfileCommand = new OptionsDefaultProfileCommand( this );
        }

        // ************************************************************************
        public void SetFirmwareStatus( int value )
        {
            // Only 0 is reported as a failure; any other value, including a negative one, shows
            // "Completed" in blue, for example SetFirmwareStatus(1).
            if( value == 0 )
            {
                UpdateStatusCompleteString = "Fail";
                UpdateStatusCompleteColor = new BrushConverter().ConvertFromString( "Red" ) as SolidColorBrush;
                UpdateStatusCompleteVisibility = Visibility.Visible;
            }
            else
            {
                UpdateStatusCompleteString = "Completed";
                UpdateStatusCompleteColor = new BrushConverter().ConvertFromString( "#FF0A79BF" ) as SolidColorBrush;
                UpdateStatusCompleteVisibility = Visibility.Visible;
            }

            // Only the status text, color and visibility change here; the progress bar and tab
            // lock set by UpdateFirmware are left as they are.
            NotifyOfPropertyChange( () => UpdateStatusCompleteString );
            NotifyOfPropertyChange( () => UpdateStatusCompleteColor );
            NotifyOfPropertyChange( () => UpdateStatusCompleteVisibility );
        }

        // ************************************************************************
        private void HandleProfileChange()
        {
            // Persists whatever profile device.Profile currently holds; both OpenUserProfile and
            // SetDefaultUserProfile end by calling this.
            device.SaveProfile( 1 );
        }

        // ************************************************************************
        private void MakeVisibilityChanges( Visibility value )
        {
            // Raised on every assignment, even when the visibility did not change.
            NotifyOfPropertyChange( () => AdvancedVisibility );

            // When the advanced group is hidden while the profile tab is active, the selection
            // moves to the inputs tab; the field is written directly, so ProfileSelected raises no
            // notification.
            if( profileTabSelected == true && AdvancedVisibility == Visibility.Hidden )
            {
                profileTabSelected = false;
                InputSelected = true;
                NotifyOfPropertyChange( () => InputSelected );
            }
        }


        // ***********************************************************
        public void SetSoundNotification()
        {
            // The profile flag is flipped first, then the new value is sent to the mixer on the
            // thread pool; the task is not awaited, so this returns before the mixer call
            // finishes.
            SoundNotificationEnabled = !SoundNotificationEnabled;

            // The lambda reads SoundNotificationEnabled only when the task runs, so it sends the
            // value as it stands at that moment.
            Task.Run( () => device.Mixer.SetBuzzerEnable( SoundNotificationEnabled ) );
        }

        // ************************************************************************
        public void SetAudioBlockMarker()
        {
            // Only the device flag changes; unlike the buzzer, nothing is sent to the mixer here.
            AudioBlockMarkerEnabled = !AudioBlockMarkerEnabled;
        }


        #region Option Buffer Size

        // ************************************************************************
        public Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string> AvailableBufferSizes
        {
            get
            {
                // A new dictionary is built on every read, keyed by enum value with the display
                // text as the value.
                Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string> _Temp = new Dictionary<ThesyconSDKWrapper.ASIOBufferSizes, string>();
                
                foreach( ThesyconSDKWrapper.ASIOBufferSizes varSize in Enum.GetValues( typeof( ThesyconSDKWrapper.ASIOBufferSizes ) ) )
                {
                    if( varSize != ThesyconSDKWrapper.ASIOBufferSizes.Auto )
                    {
                        // The description is split at each lowercase s and the first two parts are
                        // swapped: a description such as "Samples64" splits into "Sample" and "64"
                        // and becomes "64 Samples". A description without a lowercase s leaves no
                        // second part, and indexing it throws.
                        string[] Temp = varSize.GetDescription().Split( 's' );
                        string sizeValue = Temp[ 1 ] + " " + Temp[ 0 ] + "s";
                        
                        _Temp.Add( varSize, sizeValue );
                    }
                    else
                    {
                        // Auto has no numeric size, so its enum name is shown as it is.
                        _Temp.Add( varSize, varSize.ToString() );
                    }
                }

                return _Temp;
            }
        }

        // ************************************************************************
        public void InitialBufferSetting()
        {
            // The driver's current size is cast to the enum and assigned through the property,
            // which writes it back to the driver and refreshes the view; the constructor does not
            // call this.
            SelectedBufferSize = ( ThesyconSDKWrapper.ASIOBufferSizes )thesyconWrapper.GetCurrentASIOBufferSize();
        }

        #endregion


        #region OptionTab - Firmware

        // ************************************************************************
        public ICommand					BrowseFirmwareCommand { get; private set; }
		/// <summary>Prompts the user to acquire the file path for the firmware mixer update</summary>
		public void						SetFirmwarePath()
		{
			// Accepts a single .bin file, and the dialog starts on the desktop.
			Microsoft.Win32.OpenFileDialog OfDialog = new Microsoft.Win32.OpenFileDialog();
			OfDialog.Filter = "Nimble BIN|*.bin";
			OfDialog.Title = "Open Nimble Firmware";
			OfDialog.Multiselect = false;
			OfDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Desktop );
			bool? result = OfDialog.ShowDialog();

			// ShowDialog returns null or false on cancel, and in that case the existing path is
			// kept.
			if( result.HasValue && result.Value )
			{
				FirmwarePath = OfDialog.FileName;
			}
		}

        // ************************************************************************
        public ICommand                 UpdateFirmwareCommand { get; private set; }
        public void                     UpdateFirmware()
        {
            // The fields are written directly and then notified by hand; the tabs stay locked
            // until something sets CanUseTabPages back to true.
            progressBarVisibility = Visibility.Visible;
            canUseTabs = false;

            NotifyOfPropertyChange( () => ShowUpdateProgress );
            NotifyOfPropertyChange(()=> CanUseTabPages );

            // The chosen path goes straight to the wrapper; this method does not check the file or
            // report a result itself.
            thesyconWrapper.UploadFirmware(FirmwarePath);
        }

        #endregion


        #region OptionTab - Open Profile

        // ************************************************************************
        public ICommand                 BrowseOpenCommand { get; private set; }
        public void                     SetOpenPath()
        {
            // Clearing the save path first keeps at most one of the two profile paths set, which
            // is what the open, save and reset guards test.
            SaveFilePath = string.Empty;
            NotifyOfPropertyChange( () => SaveFilePath );

            Microsoft.Win32.OpenFileDialog OfDialog = new Microsoft.Win32.OpenFileDialog();
            OfDialog.Filter = "Nimble Configuration Nimble|*.nimble";
            OfDialog.Title = "Open Nimble Profile";
            OfDialog.Multiselect = false;
            OfDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Desktop );
            bool? result = OfDialog.ShowDialog();

            if( result.HasValue && result.Value )
            {
                // On cancel the save path stays cleared and the open path is left unchanged.
                OpenFilePath = OfDialog.FileName;
                NotifyOfPropertyChange( () => OpenFilePath );
            }
        }

        // ************************************************************************
        public ICommand                 OpenProfileCommand { get; private set; }
        public void                     OpenUserProfile()
        {
            ReadXML Reader = new ReadXML();

            // The reader's result replaces the device profile directly, even when it is null.
            device.Profile = Reader.ReadIn( OpenFilePath );

            if( device.Profile == null )
            {
                // SetDefaultUserProfile already persists the default profile through
                // HandleProfileChange, so returning here keeps the profile from being saved twice.
                SetDefaultUserProfile();
                return;
            }

            // OpenFilePath is not cleared after a successful open, so CanBrowseForOpenProfile
            // stays false until SetSavePath clears it.
            HandleProfileChange();
        }

        #endregion


        #region OptionTab - Save Profile

        // ************************************************************************
        public ICommand                 BrowseSaveCommand { get; private set; }
        public void                     SetSavePath()
        {
            // Mirrors SetOpenPath: the pending open path is dropped so only the save path can be
            // set.
            OpenFilePath = string.Empty;
            NotifyOfPropertyChange( () => OpenFilePath );

            Microsoft.Win32.SaveFileDialog OfDialog = new Microsoft.Win32.SaveFileDialog();
            OfDialog.Filter = "Nimble Configuration Nimble|*.nimble";
            OfDialog.Title = "Save Nimble Profile";
            OfDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Desktop );
            bool? result = OfDialog.ShowDialog();

            // Treats null (no result) the same as false, like the HasValue and Value check in the
            // open dialogs.
            if( result ?? false )
            {
                SaveFilePath = OfDialog.FileName;
                NotifyOfPropertyChange( () => SaveFilePath );
            }
        }

        // ************************************************************************
        public ICommand                 SaveProfileCommand { get; private set; }
        public void                     SaveUserProfile()
        {
            if( !string.IsNullOrEmpty( SaveFilePath ) )
            {
                try
                {
                    // Only the WriteXML constructor is called, so it does the writing; the object
                    // is not used afterwards.
                    WriteXML Writer = new WriteXML( device.Profile, SaveFilePath );
                    // The path is cleared only after a successful write; if the write throws, it
                    // stays set so the user can try again.
                    SaveFilePath = string.Empty;
                    NotifyOfPropertyChange( () => SaveFilePath );
                }
                catch( Exception ex )
                {
                    // Every exception from the write is shown to the user and is not rethrown.
                    MessageBox.Show( "The profile could not be saved: " + ex.Message, "Save Nimble Profile", MessageBoxButton.OK, MessageBoxImage.Error );
                }
            }
        }

        #endregion


        #region OptionTab - Default Profile

        // ************************************************************************
        public ICommand                 ResetProfileCommand { get; private set; }

        // ************************************************************************
        public void                     SetDefaultUserProfile()
        {
            // The loaded or edited profile is discarded in favor of a fresh default, which is then
            // persisted like an opened profile.
            device.Profile = NimbleProfile.GetDefaultProfile();
            HandleProfileChange();
        }

        #endregion

    }
}
