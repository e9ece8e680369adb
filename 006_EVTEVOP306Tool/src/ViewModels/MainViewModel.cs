/*
 * Runs the main window of a mixer configuration tool. It owns one AudioDevice, a
 * ThesyconSDKWrapper for firmware uploads, and child view models for inputs, outputs and options,
 * and swaps the active child through Caliburn's Conductor. The constructor builds the device and
 * wrapper and hooks their events. Activation calls Connect, and the device's FinishLoading event
 * then runs a firmware major-version check that closes the window, forces the options screen into
 * firmware-update mode, or builds the normal inputs view. Device errors replace the content with a
 * BlankViewModel message, and firmware upload events are marshalled through the application
 * dispatcher and toggle isFirmwareUpdate, which blocks closing.
 */
using Caliburn.Micro;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Mixers.P306;
using EVTEVO.P306Tool.Models;
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace EVTEVO.P306Tool.ViewModels
{
    /// <summary>
    /// As a Conductor&lt;object&gt;, only one child view model is active at a time, so each
    /// ActivateItem call here replaces whatever inputs, output, options or message view was
    /// showing.
    /// </summary>
    public class MainViewModel : Conductor<object>, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Shared with every child view model. CloseConnection and Dispose set it to null, and
        /// Connect builds a fresh one when it finds it null.
        /// </summary>
        private AudioDevice myMixer;
        /// <summary>
        /// Created only in SetGuiForDisplay, so it stays null when the version check sends the user
        /// to the firmware-update options screen instead.
        /// </summary>
        private InputsViewModel myInputs;
        /// <summary>
        /// Created either in SetGuiForDisplay or in the older-firmware branch of
        /// ValidateFirmwareVersion, always with both the device and the firmware wrapper.
        /// </summary>
        private MasterOptionsViewModel myOptions;

        /// <summary>
        /// Created once in the constructor and handed to each MasterOptionsViewModel; its three
        /// firmware events drive isFirmwareUpdate and the options progress display.
        /// </summary>
        ThesyconSDKWrapper thesyconWrapper;

        /// <summary>
        /// Toggle state for the advanced panel, flipped by AdvancedExecute; it is kept here, not
        /// read back from myOptions.
        /// </summary>
        private bool isVisible = false;
        private bool confirmation = false;
        private bool inputsEnabled = false;

        /// <summary>
        /// Set true by every firmware progress report and cleared by completion or cancellation;
        /// while it is true CanClose refuses to let the window close.
        /// </summary>
        private bool isFirmwareUpdate = false;

        private Visibility mainViewVisibility = Visibility.Visible;
        private Visibility goBackVisible = Visibility.Collapsed;
        /// <summary>
        /// HandleEnables sets this to 100 when the mixer is connected and to 0.3 when it is not.
        /// </summary>
        private double opacityChangeHolder = 100;

        /// <summary>
        /// Holds the message view activated after a device error so ShowInputs can deactivate it
        /// and clear it before showing the inputs again.
        /// </summary>
        private BlankViewModel _blankModel = null;

        #endregion Member Variables

        #region Constructor(s)

        /// <summary>
        /// Builds the device and wrapper and subscribes to their events but does not connect; that
        /// waits for OnActivate. Any exception from setup is traced and rethrown, so construction
        /// fails.
        /// </summary>
        public MainViewModel()
        {
            CreateListAndEvents();

            DisplayName = string.Empty;
        }

        #endregion Constructor(s)

        #region Public Properties

        /// <summary>
        /// This property returns the Title.
        /// </summary>
        public string ApplicationTitle
        {
            get { return "P306 Configuration"; }
        }

        /// <summary>
        /// This property returns whether the Inputs is active.
        /// </summary>
        public bool InputSelected { get; set; }

        /// <summary>
        /// This property returns whether the Output 1 is active.
        /// </summary>
        public bool Output1Selected { get; set; }

        /// <summary>
        /// This property returns whether the Output 2 is active.
        /// </summary>
        public bool Output2Selected { get; set; }

        /// <summary>
        /// This property returns whether the Output 3 is active.
        /// </summary>
        public bool Output3Selected { get; set; }

        /// <summary>
        /// This property returns whether the Output 4 is active.
        /// </summary>
        public bool Output4Selected { get; set; }

        public string SoftwareVersion
        {
            get { return string.Format("Software Version: {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString(3)); }
        }

        public string MixerVersion
        {
            get
            {
                // The firmware version is empty until the device finishes loading; the
                // FinishLoading handler raises a change notification for this property so bindings
                // re-read it then.
                if (!string.IsNullOrEmpty(myMixer.FirmwareVersion))
                {
                    return string.Format("Mixer Version {0}", myMixer.FirmwareVersion);
                }

                return string.Empty;
            }
        }

        public string CopyRightInformation
        {
            get { return "Copyright © 1981-2019 Northwind Media, Inc."; }
        }

        /// <summary>
        /// By Default this will be False and as long as a mixer is connected set to true.
        /// </summary>
        public bool EnableInputs
        {
            get
            {
                return inputsEnabled;
            }
            set
            {
                inputsEnabled = value;
                NotifyOfPropertyChange(() => EnableInputs);
            }
        }

        /// <summary>
        /// The four output enables are plain auto-properties with no notification of their own;
        /// HandleEnables raises the notifications after assigning all four.
        /// </summary>
        public bool EnableOutput1 { get; set; }

        public bool EnableOutput2 { get; set; }

        public bool EnableOutput3 { get; set; }

        public bool EnableOutput4 { get; set; }

        /// <summary>
        /// Reads and writes straight through to myMixer, so it needs a live device; after
        /// CloseConnection or Dispose has nulled myMixer the property cannot be used.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return myMixer.IsConnected;
            }
            set
            {
                // Writing here changes the device's own flag, so ShowOptions and the firmware
                // progress handler setting it false affect the device object, not only the UI.
                myMixer.IsConnected = value;
                NotifyOfPropertyChange(() => IsConnected);
            }
        }

        public Visibility MainViewVisibility
        {
            get
            {
                return mainViewVisibility;
            }
            set
            {
                mainViewVisibility = value;
                NotifyOfPropertyChange(() => MainViewVisibility);
            }
        }

        public Visibility GoBackVisibility
        {
            get
            {
                return goBackVisible;
            }
            set
            {
                goBackVisible = value;
                NotifyOfPropertyChange(() => GoBackVisibility);
            }
        }

        public double ConnectionLossOpacity
        {
            get
            {
                return opacityChangeHolder;
            }
            set
            {
                opacityChangeHolder = value;
                NotifyOfPropertyChange(() => ConnectionLossOpacity);
            }
        }

        public bool ConfirmationNeeded
        {
            get
            {
                return confirmation;
            }
            set
            {
                confirmation = value;
                NotifyOfPropertyChange(() => ConfirmationNeeded);
            }
        }

        #endregion Public Properties

        #region Event Handlers

        /// <summary>
        /// This event will be called when ever the Models finish loading are done.
        /// </summary>
        private void myMixer_FinishLoading(object sender, SupportFiles.LoadCompleteArgs e)
        {
            // The version check runs before the MixerVersion notification because it may close the
            // window or switch to the firmware-update options screen.
            ValidateFirmwareVersion();
            NotifyOfPropertyChange(() => MixerVersion);
        }

        /// <summary>
        /// This event will be called when ever the Models fail.
        /// </summary>
        private void myMixer_ErrorOccured(object sender, SupportFiles.GeneralErrorArgs e)
        {
            // The exact message text "Lost Connection" is tested before the Type, so a
            // lost-connection error shows the fixed USB hint whatever its Type says.
            if (e.Message.Equals("Lost Connection"))
            {
                MainViewVisibility = Visibility.Collapsed;

                _blankModel = new BlankViewModel(@"Mixer not connected." + Environment.NewLine + "Please check the USB connection.", 250);
                // The main view is collapsed and the message view becomes the active child until
                // ShowInputs removes it.
                ActivateItem(_blankModel);
            }
            else if (e.Type.Equals("Device Present"))
            {
                MainViewVisibility = Visibility.Collapsed;

                _blankModel = new BlankViewModel(e.Message, 50);
                ActivateItem(_blankModel);
            }
            else
            {
                MessageBoxResult result = MessageBoxResult.Cancel;

                // Dispatcher.Invoke runs the box on the UI thread and waits, so this handler does
                // not return until the user dismisses it.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    result = MessageBox.Show(e.Message, e.Type, MessageBoxButton.OK, MessageBoxImage.Information);
                });
            }
        }

        /// <summary>
        /// On cancellation the update flag is cleared so the window can close again, the options
        /// screen is marked Faulted, and IsConnected is set back to true after the progress handler
        /// had forced it false.
        /// </summary>
        private void thesyconWrapper_FirmwareUploadCancelled(object sender, EventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.Cancel;

            Application.Current.Dispatcher.Invoke(() =>
            {
                isFirmwareUpdate = false;
                result = MessageBox.Show("The firmware update process has encountered an error.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                myOptions.SetFirmwareStatus(FirmwareState.Faulted);

                IsConnected = true;
            });
        }

        private void thesyconWrapper_FirmwareUploadCompleted(object sender, EventArgs e)
        {
            // Clears the update flag, hides the progress display and marks the firmware as
            // OldWorking before telling the user; device event listening resumes once the box is
            // closed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                isFirmwareUpdate = false;
                myOptions.ShowUpdateProgress = Visibility.Collapsed;
                myOptions.SetFirmwareStatus(FirmwareState.OldWorking);

                MessageBoxResult result = MessageBoxResult.Cancel;

                result = MessageBox.Show("Your firmware update is complete.", "Message", MessageBoxButton.OK, MessageBoxImage.Information);

                if (result == MessageBoxResult.OK || result == MessageBoxResult.Cancel)
                {
                    myMixer.AddEventListening();
                }
            });
        }

        private void thesyconWrapper_FirmwareUploadProgress(object sender, DFUOperationStatusEventArgs e)
        {
            // Device event listening is removed on every progress report, outside the dispatcher
            // call; AddEventListening is called again only by the completion handler.
            myMixer.RemoveEventListening();

            Application.Current.Dispatcher.Invoke(() =>
            {
                isFirmwareUpdate = true;
                // isFirmwareUpdate was just set true, so this always writes false to IsConnected
                // while an upload is in progress.
                IsConnected = !isFirmwareUpdate;
                myOptions.UpdateProgress = e.OperationStatus.GetPercentage();
            });
        }

        #endregion Event Handlers

        #region Overridden Method(s)

        protected override void OnActivate()
        {
            base.OnActivate();
            // Device creation is deferred to activation so the connection is made only once the
            // screen is shown.
            Connect();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Answering false vetoes the close request while a firmware upload is running; otherwise
        /// closing is always allowed.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            if (isFirmwareUpdate)
            {
                callback(false);
            }
            else
            {
                callback(true);
            }
        }

        #endregion Overridden Method(s)

        #region Navigation Method(s)

        /// <summary>
        /// Navigates to the Default View
        /// </summary>
        public void ShowInputs()
        {
            // The inputs view is shown only once the device's audio levels are prepared; otherwise
            // an error box is shown and the current child stays active.
            if (myMixer.AudioLevels.Prepared)
            {
                // A message view left over from a device error is closed and forgotten first so it
                // does not linger as a conducted item.
                if (_blankModel != null)
                {
                    DeactivateItem(_blankModel, true);
                    _blankModel = null;
                }

                ActivateItem(myInputs);
                ChangeSelection("InputSelected", true);
            }
            else
            {
                MessageBox.Show("Failed to connect to class to creates VU levels.", "EVTEVO.Audio", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Uses output index 0 of the profile. If that output is disabled the call does nothing,
        /// and each successful call builds a new OutputViewModel.
        /// </summary>
        public void ShowOutput1()
        {
            if (myMixer.Profile.AudioOutputs[0].OutputEnabled)
            {
                ActivateItem(new OutputViewModel(myMixer, 0));
                ChangeSelection("Output1Selected", true);
            }
        }

        public void ShowOutput2()
        {
            if (myMixer.Profile.AudioOutputs[1].OutputEnabled)
            {
                ActivateItem(new OutputViewModel(myMixer, 1));
                ChangeSelection("Output2Selected", true);
            }
        }

        public void ShowOutput3()
        {
            if (myMixer.Profile.AudioOutputs[2].OutputEnabled)
            {
                ActivateItem(new OutputViewModel(myMixer, 2));
                ChangeSelection("Output3Selected", true);
            }
        }

        public void ShowOutput4()
        {
            if (myMixer.Profile.AudioOutputs[3].OutputEnabled)
            {
                ActivateItem(new OutputViewModel(myMixer, 3));
                ChangeSelection("Output4Selected", true);
            }
        }

        /// <summary>
        /// Hides the main view and shows the go-back control. With displayFirmwareUpdate true it
        /// also marks the device disconnected, flags old firmware and locks the options tab pages.
        /// </summary>
        public void ShowOptions(bool displayFirmwareUpdate)
        {
            MainViewVisibility = Visibility.Collapsed;
            GoBackVisibility = Visibility.Visible;

            if (displayFirmwareUpdate)
            {
                IsConnected = false;
                myOptions.HasOldFirmware = true;
                myOptions.CanUseTabPages = false;
            }

            // The buffer size list shows the size the driver is at now.
            myOptions.InitialBufferSetting();
            ActivateItem(myOptions);
            // A null name falls to the default case, so with turnOn true all five selection flags
            // become false and no tab is highlighted.
            ChangeSelection(null, true);
        }

        public void NavigateToURL(string url)
        {
            Process.Start(new ProcessStartInfo(url));
        }

        /// <summary>
        /// Does nothing until myOptions exists; otherwise it flips isVisible and sets the advanced
        /// panel to Visible or Hidden to match.
        /// </summary>
        public void AdvancedExecute()
        {
            if (myOptions != null)
            {
                if (isVisible)
                {
                    isVisible = false;

                    myOptions.AdvancedVisibility = Visibility.Hidden;
                }
                else
                {
                    isVisible = true;
                    
                    myOptions.AdvancedVisibility = Visibility.Visible;
                }
            }
        }

        public void SetConfirmation()
        {
            ConfirmationNeeded = !ConfirmationNeeded;
        }

        /// <summary>
        /// Passes value to SaveProfile as given, then clears the confirmation prompt.
        /// </summary>
        public void Save(int value)
        {
            myMixer.SaveProfile(value);
            ConfirmationNeeded = false;
        }

        #endregion Navigation Method(s)

        #region Private Methods

        private void CreateListAndEvents()
        {
            try
            {
                myMixer = new AudioDevice();
                myMixer.FinishLoading += myMixer_FinishLoading;
                myMixer.ErrorOccured += myMixer_ErrorOccured;

                thesyconWrapper = new ThesyconSDKWrapper();
                // Devices are enumerated before the firmware event handlers are attached.
                thesyconWrapper.EnumerateDevices();
                thesyconWrapper.FirmwareUploadCancelled += thesyconWrapper_FirmwareUploadCancelled;
                thesyconWrapper.FirmwareUploadCompleted += thesyconWrapper_FirmwareUploadCompleted;
                thesyconWrapper.FirmwareUploadProgress += thesyconWrapper_FirmwareUploadProgress;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                // A bare throw rethrows the same exception with its stack trace after it has been
                // logged.
                throw;
            }
        }

        /// <summary>
        /// We do not want to connect at the start. Only when the screen has
        /// been activated.
        /// </summary>
        private void Connect()
        {
            // Rebuilds the device with the same two handlers when an earlier CloseConnection or
            // Dispose has nulled it, so activation can reconnect.
            if (myMixer == null)
            {
                myMixer = new AudioDevice();
                myMixer.FinishLoading += myMixer_FinishLoading;
                myMixer.ErrorOccured += myMixer_ErrorOccured;
            }

            myMixer.CreateDevice();
        }

        /// <summary>
        /// This method will validate the version number of the connected device
        /// and make sure it corresponds with the version of the Config application.
        /// </summary>
        private void ValidateFirmwareVersion()
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString(1);
            int softwareMajorVersion = Convert.ToInt32(version);

            // The firmware string is split on dots and only the first part is used, so "2.5" gives
            // a hardware major of 2; a non-numeric first part makes Convert.ToInt32 throw.
            string[] hardwareVersion = myMixer.FirmwareVersion.Split(new char[1] { '.' });
            int hardwareMajorVersion = Convert.ToInt32(hardwareVersion[0]);

            // The branches are tested in order. With software major 3: hardware 1 shows a message
            // and closes, hardware 2 opens the firmware-update options, hardware 4 says the tool
            // is out of date and closes, and hardware 3 builds the normal GUI.
            if (hardwareMajorVersion < 2)
            {
                MessageBoxResult result = MessageBoxResult.Cancel;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    string message = "Expected Hardware Version " + softwareMajorVersion.ToString() + " but found version " + hardwareMajorVersion.ToString();
                    result = MessageBox.Show("Your hardware does not match minimum requirements for this version of the Config Tool.  [" + message + "],"
                                + Environment.NewLine + "Operation Aborted.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                });

                // The box offers only an OK button, so once it is dismissed TryClose is requested.
                if (result == MessageBoxResult.OK || result == MessageBoxResult.Cancel)
                {
                    TryClose();
                }
            }
            else if (hardwareMajorVersion < softwareMajorVersion)
            {
                P306Profile.GetDefaultProfile();

                // In this path myInputs is never created; the user lands directly on the options
                // screen in firmware-update mode.
                myOptions = new MasterOptionsViewModel(myMixer, thesyconWrapper);
                ShowOptions(true);
            }
            else if (hardwareMajorVersion != softwareMajorVersion)
            {
                MessageBoxResult result = MessageBoxResult.Cancel;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    string message = "Expected Hardware Version " + softwareMajorVersion.ToString() + " but found version " + hardwareMajorVersion.ToString();
                    result = MessageBox.Show("Your configuration tool is out of date compared to your mixer [" + message + "],"
                                + Environment.NewLine + "please update the tool.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                });

                if (result == MessageBoxResult.OK || result == MessageBoxResult.Cancel)
                {
                    TryClose();
                }
            }
            else
            {
                SetGuiForDisplay();
            }
        }

        /// <summary>
        /// Saves to a connected mixer and tears the device down. It unhooks the handlers, disposes
        /// the device and nulls it, so a later Connect builds a new one.
        /// </summary>
        public bool CloseConnection()
        {
            var sentData = false;

            if (myMixer != null)
            {
                //Check if connected
                if (myMixer.Mixer != null && myMixer.Mixer.IsConnected)
                {
                    // The save runs on a worker task and is waited for before the device is
                    // disposed below.
                    Task.Run(() => myMixer.Mixer.Save(1)).Wait();
                    // Waits a further 100 ms after the save task finishes before deactivating and
                    // disposing.
                    System.Threading.Thread.Sleep(100);

                    // The return value is true only when a save was run.
                    sentData = true;
                }

                DeactivateItem(myInputs, true);
                // Handlers are detached before Dispose, so nothing the device raises afterwards
                // reaches this view model.
                myMixer.ErrorOccured -= myMixer_ErrorOccured;
                myMixer.FinishLoading -= myMixer_FinishLoading;

                myMixer.Dispose();
                myMixer = null;
            }

            // Forces a full garbage collection right after the device has been released.
            GC.Collect();

            // The options view is closed even when there was no device, but it is not disposed or
            // nulled here; Dispose handles that later.
            if (myOptions != null)
            {
                DeactivateItem(myOptions, true);
            }

            return sentData;
        }

        /// <summary>
        /// For a matching name, that flag gets turnOn and the other four get its opposite. Any
        /// other name, including null, sets all five to !turnOn; every caller here passes turnOn
        /// true.
        /// </summary>
        private void ChangeSelection(string propertyName = null, bool turnOn = false)
        {
            switch (propertyName)
            {
                case "InputSelected":
                    InputSelected = turnOn;
                    Output1Selected = !turnOn;
                    Output2Selected = !turnOn;
                    Output3Selected = !turnOn;
                    Output4Selected = !turnOn;
                    break;
                case "Output1Selected":
                    InputSelected = !turnOn;
                    Output1Selected = turnOn;
                    Output2Selected = !turnOn;
                    Output3Selected = !turnOn;
                    Output4Selected = !turnOn;
                    break;
                case "Output2Selected":
                    InputSelected = !turnOn;
                    Output1Selected = !turnOn;
                    Output2Selected = turnOn;
                    Output3Selected = !turnOn;
                    Output4Selected = !turnOn;
                    break;
                case "Output3Selected":
                    InputSelected = !turnOn;
                    Output1Selected = !turnOn;
                    Output2Selected = !turnOn;
                    Output3Selected = turnOn;
                    Output4Selected = !turnOn;
                    break;
                case "Output4Selected":
                    InputSelected = !turnOn;
                    Output1Selected = !turnOn;
                    Output2Selected = !turnOn;
                    Output3Selected = !turnOn;
                    Output4Selected = turnOn;
                    break;
                default:
                    InputSelected = !turnOn;
                    Output1Selected = !turnOn;
                    Output2Selected = !turnOn;
                    Output3Selected = !turnOn;
                    Output4Selected = !turnOn;
                    break;
            }

            // The selection flags are auto-properties, so all five notifications are raised here
            // for the bindings to refresh.
            NotifyOfPropertyChange(() => InputSelected);
            NotifyOfPropertyChange(() => Output1Selected);
            NotifyOfPropertyChange(() => Output2Selected);
            NotifyOfPropertyChange(() => Output3Selected);
            NotifyOfPropertyChange(() => Output4Selected);
        }

        /// <summary>
        /// Inputs and opacity follow myMixer.Mixer.IsConnected, and the IsConnected setter copies
        /// that onto myMixer.IsConnected, which the output loop then reads.
        /// </summary>
        private void HandleEnables()
        {
            if (myMixer.Mixer.IsConnected)
            {
                EnableInputs = true;
                IsConnected = true;
                ConnectionLossOpacity = 100;
            }
            else
            {
                EnableInputs = false;
                IsConnected = false;
                ConnectionLossOpacity = 0.3;
            }

            // The loop maps indexes 0 to 3 onto EnableOutput1 to EnableOutput4; an index outside
            // that range would match no case.
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        EnableOutput1 = FindStateOfOutput(i, myMixer.IsConnected);
                        break;
                    case 1:
                        EnableOutput2 = FindStateOfOutput(i, myMixer.IsConnected);
                        break;
                    case 2:
                        EnableOutput3 = FindStateOfOutput(i, myMixer.IsConnected);
                        break;
                    case 3:
                        EnableOutput4 = FindStateOfOutput(i, myMixer.IsConnected);
                        break;
                }
            }

            NotifyOfPropertyChange(() => EnableOutput1);
            NotifyOfPropertyChange(() => EnableOutput2);
            NotifyOfPropertyChange(() => EnableOutput3);
            NotifyOfPropertyChange(() => EnableOutput4);
        }

        /// <summary>
        /// Returns true only when the profile output at that index is enabled and the mixer is
        /// connected. For example, an enabled output with mixerConnection false gives false, and a
        /// disabled output gives false either way.
        /// </summary>
        private bool FindStateOfOutput(int placeholder, bool mixerConnection)
        {
            if (!myMixer.Profile.AudioOutputs[placeholder].OutputEnabled || !mixerConnection)
            {
                return false;
            }
            else
            {
                return myMixer.Profile.AudioOutputs[placeholder].OutputEnabled;
            }
        }

        /// <summary>
        /// This method will the correct data to create the GUI
        /// </summary>
        private void SetGuiForDisplay()
        {
            // Enables are set before the children are built, and fresh Inputs and MasterOptions
            // view models replace any earlier ones before ShowInputs activates the inputs view.
            MainViewVisibility = Visibility.Visible;
            GoBackVisibility = Visibility.Collapsed;

            HandleEnables();

            myInputs = new InputsViewModel(myMixer);
            myOptions = new MasterOptionsViewModel(myMixer, thesyconWrapper);

            ShowInputs();
        }

        /// <summary>
        /// This method will cleanup resources
        /// </summary>
        public void Dispose()
        {
            // Runs the disposing path and then tells the garbage collector that no finalizer call
            // is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Each owned object is disposed only if still present and is then nulled, so a second
            // Dispose, or one after CloseConnection has nulled the device, skips it.
            if (disposing)
            {
                if (myMixer != null)
                {
                    myMixer.Dispose();
                    myMixer = null;
                }

                if (myOptions != null)
                {
                    myOptions.Dispose();
                    myOptions = null;
                }

                if (myInputs != null)
                {
                    myInputs.Dispose();
                    myInputs = null;
                }
            }
        }

        #endregion Private Methods
    }
}
