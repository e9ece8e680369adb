/*
 * Wraps a USB mixer for a WPF view. It finds the device through WMI, creates a NimbleMixer,
 * subscribes to its events and reports back through PropertyChanged, ErrorOccured and
 * FinishLoading. Startup is a chain of callbacks. Connect starts a 3-second timer and opens the
 * mixer, and CommunicationStarted stops that timer, prepares the Recorder and asks for the
 * firmware version under a 1-second timer. The firmware reply then requests the profile, whose
 * arrival numbers the inputs and fires FinishLoading. SaveProfile either pushes the held profile
 * to the device or pulls it back, and the pullProfile flag routes the reply. Failures, including
 * timer expiry, surface as ErrorOccured events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using EVTEVO.Audio;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.Nimble;
using EVTEVO.NimbleTool.SupportFiles;
using System.Management;
using Timer = System.Timers.Timer;

namespace EVTEVO.NimbleTool.Models
{
	public class AudioDevice : INotifyPropertyChanged, IDisposable
	{
		#region Private Member Variables
        private NimbleMixer mixer;
		private NimbleProfile profile;
		private bool connected;
		/// <summary>
		/// Set by SaveProfile before asking the device for its profile, so ReceivedProfile treats
		/// the next reply as that request; cleared once handled.
		/// </summary>
		private bool pullProfile;
        /// <summary>
        /// Backs AudioBlockMarkerEnable; held as a Visibility so a view can bind it directly.
        /// </summary>
        private Visibility IsAudioBlockMarkerEnabled;
        /// <summary>
        /// Limits the wait between Connect and CommunicationStarted to 3 seconds.
        /// </summary>
        private Timer ConnectionTimer;
        /// <summary>
        /// Limits the wait for the firmware version reply to 1 second after the recorder is
        /// prepared.
        /// </summary>
        private Timer NoUpGradeStatusTimer;
        private Recorder recorder;
        private IList<string> deviceDrivers;
        /// <summary>
        /// Stays empty until the firmware reply arrives.
        /// </summary>
        private string firmwareVersionNumber = string.Empty;
        /// <summary>
        /// Input device name handed to the Recorder when communication starts; shared by all
        /// instances.
        /// </summary>
        private static string InputDeviceDriver = "EVTEVO Nimble ASIO Driver";
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<GeneralErrorArgs> ErrorOccured;

        public event EventHandler<LoadCompleteArgs> FinishLoading;

		/// <summary>
		/// Runs WMI detection only when there is no mixer yet or the mixer reports no connection;
		/// with a connected mixer it does nothing.
		/// </summary>
		public void CreateDevice()
		{
			if (mixer == null || !mixer.IsConnected)
			{
				ValidateDeviceConnected();
			}
		}

		#region Properties
		#region Control Properties
		public NimbleMixer Mixer
		{
			get
			{
				return mixer;
			}
			set
			{
				mixer = value;
				this.NotifyPropertyChange("Mixer");
			}
		}

		public NimbleProfile Profile
		{
			get
			{
				return profile;
			}
			set
			{
				profile = value;
				this.NotifyPropertyChange("Profile");
			}
		}

        public Recorder AudioLevels
        {
            get
            {
                return recorder;
            }
            set
            {
                recorder = value;
                this.NotifyPropertyChange("AudioLevels");
            }
        }

		/// <summary>
		/// Marks whether this wrapper has finished its connection handshake; it is kept apart from
		/// mixer.IsConnected, and the communication handlers compare the two so start and loss
		/// handling each run once.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				return connected;
			}
			set
			{
				connected = value;
				this.NotifyPropertyChange("IsConnected");
			}
		}

        public Visibility AudioBlockMarkerEnable
        {
            get
            {
                return IsAudioBlockMarkerEnabled;
            }
            set
            {
                IsAudioBlockMarkerEnabled = value;
                this.NotifyPropertyChange("AudioBlockMarkerEnable");
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return firmwareVersionNumber;
            }
            set
            {
                firmwareVersionNumber = value;
                this.NotifyPropertyChange("FirmwareVersion");
            }
        }

		#endregion
		#endregion

		#region Event Handlers

		#region Mixer Event Handlers
        /// <summary>
        /// Maps a device error code to a title and message; a code not listed leaves both empty,
        /// and ErrorOccured is still raised with empty strings.
        /// </summary>
        private void mixer_CommandErrorResponseReceived(object sender, CommandErrorReceivedArgs e)
        {
            string sErrorText = string.Empty;
            string sTitle = string.Empty;

            switch (e.ErrorMessage)
            {
                case SuccessCodes.GENERAL_FAILURE: sErrorText = "Generic Failure with audio device."; sTitle = "General Failure"; break;
                case SuccessCodes.SAVE_FAILURE: sErrorText = "Error saving profile to audio device, Please try again."; sTitle = "Profile Save Failure"; break;
                case SuccessCodes.INVALID_COMMAND: sErrorText = "An invalid command has been issued, Please try again."; sTitle = "Invalid Command Failure"; break;
                case SuccessCodes.INVALID_PARAMETER: sErrorText = "An invalid parameter has been issued, Please try again."; sTitle = "Invalid Parameter Failure"; break;
                case SuccessCodes.INVALID_CHECKSUM: sErrorText = "An invalid checksum detected, Please try again."; sTitle = "Invalid Checksum Failure"; break;
                case SuccessCodes.INVALID_PROFILE_SIZE: sErrorText = "You have a corrupt profile, please load the Default Profile."; sTitle = "Invalid Profile Size Failure"; break;
            }
            HandleErrors(sTitle, sErrorText);
        }

		/// <summary>
		/// Handles the SetProfileResponseReceived event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EVTEVO.Mixers.HIDMixers.ProfileVersionResponseReceivedArgs"/> instance containing the event data.</param>
		void mixer_SetProfileResponseReceived(object sender, ProfileVersionResponseReceivedArgs e)
		{
			// A completed profile write ends like a load: inputs renumbered and FinishLoading
			// raised.
			SetPositions();

		}

		/// <summary>
		/// Handles the GetInputMutingResponseReceived event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EVTEVO.Mixers.HIDMixers.BooleanResponseReceivedArgs"/> instance containing the event data.</param>
		void mixer_GetInputMutingResponseReceived(object sender, BooleanResponseReceivedArgs e)
		{
			// Parameter 0 is the input index; only values below 6 are applied, so a reply for
			// input 2 sets AudioInputs[2].IsMuted and one for 6 or more is ignored.
			if (e.Message.Parameters[0] < 6)
			{
				profile.AudioInputs[(int)e.Message.Parameters[0]].IsMuted = e.BooleanValue;
			}
		}

		/// <summary>
		/// Handles the GetProfileResponseReceived event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="NimbleProfileReceivedArgs"/> instance containing the event data.</param>
		void mixer_GetProfileResponseReceived(object sender, NimbleProfileReceivedArgs e)
		{
            ReceivedProfile(e.Profile, false);
		}

        /// <summary>
        /// Handles the GetFirmwareVersionResponseReceived event of the mixer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FirmwareVersionResponseReceivedArgs"/> instance containing the event data.</param>
        void mixer_GetFirmwareVersionResponseReceived(object sender, FirmwareVersionResponseReceivedArgs e)
        {
            // Stopping the timer first keeps the 1-second firmware timeout from reporting an error
            // after the reply has arrived.
            NoUpGradeStatusTimer.Stop();
            FirmwareVersion = e.Version;
            // Continues the startup chain; the reply reaches ReceivedProfile, where pullProfile is
            // normally false, so the profile is taken as is.
            mixer.GetProfile();
        }

		/// <summary>
		/// Handles the DeviceAdded event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		void mixer_DeviceAdded(object sender, EventArgs e)
		{
			// Reconnects when the device is plugged back in; Connect does nothing if the mixer
			// already reports a connection.
			Connect();
		}

		/// <summary>
		/// Handles the CommunicationClosed event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		void mixer_CommunicationClosed(object sender, EventArgs e)
		{
			// Checking the flag first reports a loss once; later close events find IsConnected
			// false and are ignored.
			if (IsConnected)
			{
				IsConnected = false;
				this.NotifyPropertyChange("IsConnected");
				HandleErrors("Lost Connection", "Lost Connection");
			}
		}

		/// <summary>
		/// Handles the CommunicationStarted event of the mixer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		void mixer_CommunicationStarted(object sender, EventArgs e)
		{
			// Runs only on the transition into connected: the mixer must report a link and this
			// wrapper must not be marked connected yet, so repeated events do not restart the
			// recorder.
			if (mixer.IsConnected && !IsConnected)
			{
                // Communication arrived, so the 3-second connection timeout is cancelled before
                // any later step can fail.
                ConnectionTimer.Stop();
				mixer.StartDeviceNotification();
				try
				{
					// Set before the recorder steps, so it stays true even if they throw and the
					// catch below reports the error.
					IsConnected = true;
                    // The recorder is initialized, given the input device and prepared in this
                    // order; only a prepared recorder lets the firmware request go out.
                    recorder.Initialize();
                    recorder.SetInputDevice(AudioDevice.InputDeviceDriver);
                    recorder.Prepare();
                    if (recorder.Prepared)
                    {
                        // The firmware timer starts before the request so a missing reply is
                        // reported by NoUpGradeStatusTimer_Elapsed.
                        NoUpGradeStatusTimer.Start();
                        mixer.GetFirmwareVersion();
                    }
                    else
                    {
                        HandleErrors("EVTEVO.Audio", "Failed to connect to class to creates VU levels.");
                    }
				}
				catch (Exception _e)
				{
					HandleErrors(_e.Source, _e.Message);
				}
			}
		}

        /// <summary>
        /// Handles the Elapsed event of the NoUpGradeStatusTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        void NoUpGradeStatusTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped because the timer repeats by default; without this the timeout error would
            // be raised every second.
            NoUpGradeStatusTimer.Stop();
            HandleErrors("Firmware Time Out", "Mixer not connected." + Environment.NewLine +
                                            "Please check the power and USB connection." + Environment.NewLine + 
                                            "Then restart the application.");
        }

        /// <summary>
        /// Handles the Elapsed event of the ConnectionTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        void ConnectionTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Same one-shot handling as the firmware timeout, for the 3-second wait after Connect.
            ConnectionTimer.Stop();
            HandleErrors("Connection Time Out", "Mixer not connected." + Environment.NewLine +
                                               "Please check the power and USB connection." + Environment.NewLine +
                                               "Then restart the application.");
        }
		#endregion
		#endregion

		#region Methods

        /// <summary>
        /// Validates the device connected.
        /// </summary>
        private void ValidateDeviceConnected()
        {

            try
            {
                // Queries WMI for every sound device and keeps those whose Manufacturer contains
                // the expected vendor text and whose Name is exactly EVTEVO Nimble.
                using (ManagementObjectSearcher oSearcher = new ManagementObjectSearcher("Select * FROM Win32_SoundDevice"))
                {
                    using (ManagementObjectCollection oReturnCollection = oSearcher.Get())
                    {
                        foreach (ManagementObject oReturn in oReturnCollection)
                        {
                            // Convert.ToString turns a missing Manufacturer into an empty string,
                            // but a missing Name makes ToString throw, which the catch below
                            // reports.
                            if (Convert.ToString(oReturn.GetPropertyValue("Manufacturer")).Contains("Justice AV Solutions") &&
                                oReturn.GetPropertyValue("Name").ToString().Equals("EVTEVO Nimble"))
                            {
                                // Runs once for each matching entry, and each run builds a new
                                // mixer.
                                CreateListAndEvents();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure here, including WMI errors or an exception rethrown by
                // CreateListAndEvents, is reported as the device being absent.
                HandleErrors("Device Present", "The Nimble is currently not plugged in, or the drivers are not installed.");
            }
        }

		/// <summary>
		/// Builds the mixer, profile, recorder and both timers, wires the handlers and then calls
		/// Connect; the timers must exist first because Connect starts ConnectionTimer.
		/// </summary>
		private void CreateListAndEvents()
		{
            try
            {
                mixer = new NimbleMixer();
                // Takes the dispatcher of the calling thread, so the thread that calls
                // CreateDevice decides which dispatcher the mixer receives.
                mixer.SyncObject = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                mixer.CommunicationStarted += new EventHandler<EventArgs>(this.mixer_CommunicationStarted);
                mixer.CommunicationClosed += new EventHandler<EventArgs>(this.mixer_CommunicationClosed);
                mixer.DeviceAdded += new EventHandler<EventArgs>(this.mixer_DeviceAdded);
                mixer.GetFirmwareVersionResponseReceived += new EventHandler<FirmwareVersionResponseReceivedArgs>(this.mixer_GetFirmwareVersionResponseReceived);
                mixer.GetProfileResponseReceived += new EventHandler<NimbleProfileReceivedArgs>(this.mixer_GetProfileResponseReceived);
                mixer.GetInputMutingResponseReceived += new EventHandler<BooleanResponseReceivedArgs>(this.mixer_GetInputMutingResponseReceived);
                mixer.SetProfileResponseReceived += new EventHandler<ProfileVersionResponseReceivedArgs>(this.mixer_SetProfileResponseReceived);
                mixer.CommandErrorResponseReceived += new EventHandler<CommandErrorReceivedArgs>(this.mixer_CommandErrorResponseReceived);
                // Gives profile a non-null value before any reply arrives.
                profile = new NimbleProfile();
                recorder = new Recorder();
                ConnectionTimer = new Timer();
                ConnectionTimer.Interval = 3000;
                ConnectionTimer.Elapsed += new System.Timers.ElapsedEventHandler(ConnectionTimer_Elapsed);
                NoUpGradeStatusTimer = new Timer();
                NoUpGradeStatusTimer.Interval = 1000;
                NoUpGradeStatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(NoUpGradeStatusTimer_Elapsed);
                Connect();
            }
            catch (Exception _e)
            {
                Trace.TraceError(_e.Message);
                // Rethrown after tracing; ValidateDeviceConnected catches it and raises the
                // device-present error.
                throw;
            }
		}

        /// <summary>
        /// Connects this instance.
        /// </summary>
		private void Connect()
		{
            // Guarded so a call while connected does not restart the timer; the timer starts
            // before mixer.Connect so it is already running when CommunicationStarted comes back.
            if (mixer != null && !mixer.IsConnected)
			{
                ConnectionTimer.Start();
				mixer.Connect();
			}
		}

        /// <summary>
        /// Receives the profile.
        /// </summary>
        /// <param name="_profile">The _profile.</param>
        /// <param name="_isSavedProfile">The _is saved profile.</param>
        private void ReceivedProfile(NimbleProfile _profile, bool _isSavedProfile)
        {
            // There are three paths. A saved profile is pushed to the device. A pull requested by
            // SaveProfile replaces the profile and clears the flag. Any other reply, such as the
            // first load after the firmware version, is shown as is. Every path swaps a null
            // profile for the default.
            if (_isSavedProfile || pullProfile)
            {
                // In the pull branch the flag is cleared here, so only one reply is treated as the
                // answer to a pull.
                profile = _profile ?? NimbleProfile.GetDefaultProfile();
                pullProfile = false;
                if (_isSavedProfile)
                {
                    // The checksum comes from a freshly built default profile and the format
                    // revision is bumped by one, so 3 becomes 4; these changes stay on the held
                    // profile even when nothing is sent because the mixer is disconnected.
                    NimbleProfile oNewProfile = NimbleProfile.GetDefaultProfile();
                    profile.Checksum = oNewProfile.Checksum;
                    profile.ProfileFormatVersionRevision += 1;
                    if (mixer.IsConnected)
                    {
                        // The device answers with SetProfileResponseReceived, which renumbers
                        // inputs and raises FinishLoading.
                        mixer.SetProfile(profile);
                    }
                }
                else
                {
                    SetPositions();
                }
            }
            else
            {
                if (_profile == null)
                    profile = NimbleProfile.GetDefaultProfile();
                else
                    profile = _profile;
                SetPositions();
            }
        }

        /// <summary>
        /// Sets the positions.
        /// </summary>
        private void SetPositions()
        {
            // Numbers inputs from 1 in list order, so three inputs get 1, 2 and 3, replacing any
            // positions the profile carried.
            int iPosition = 1;
            foreach (AudioInput _detail in profile.AudioInputs)
            {
                _detail.Position = iPosition++;
            }

            // Raised after numbering, telling listeners the profile is ready to show.
            FireEvents oEvent = new FireEvents();
            oEvent.FireEvent(FinishLoading, new LoadCompleteArgs());
        }

        /// <summary>
        /// Notifies the property change.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChange(string propertyName)
        {
            // Skips raising when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// Adds the event listening.
		/// </summary>
		public void AddEventListening()
		{
			// Needs a mixer from CreateListAndEvents. Each call adds one more subscription;
			// RemoveEventListening removes one, since delegates to the same method on the same
			// object compare equal.
			mixer.DeviceAdded += new EventHandler<EventArgs>(this.mixer_DeviceAdded);
			Connect();
		}

		/// <summary>
		/// Removes the event listening.
		/// </summary>
		public void RemoveEventListening()
		{
			// Stops reconnecting on plug-in; the other mixer events stay wired.
			mixer.DeviceAdded -= new EventHandler<EventArgs>(this.mixer_DeviceAdded);
		}

        /// <summary>
        /// Saves the profile.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SaveProfile(int value)
        {
            // Value 1 raises FinishLoading and then pushes the held profile to the device; any
            // other value asks the device for its stored profile, and does nothing while
            // disconnected.
            if (value == 1)
            {
                FireEvents oEvent = new FireEvents();
                oEvent.FireEvent(FinishLoading, new LoadCompleteArgs());
                ReceivedProfile(profile, true);
            }
            else
            {
                if (mixer.IsConnected)
                {
                    // The flag must be set before the request so the reply, handled in
                    // ReceivedProfile, replaces the profile and renumbers inputs.
                    pullProfile = true;
                    mixer.GetProfile();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Every error path ends here and is delivered only as an ErrorOccured event.
        /// </summary>
        private void HandleErrors(string _source, string _message)
        {
            FireEvents oEvent = new FireEvents();
            oEvent.FireEvent(ErrorOccured, new GeneralErrorArgs(_source, _message));
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Issued while the link is still open, before the mixer is disconnected further
                // down.
                if (mixer != null && mixer.IsConnected)
                {
                    mixer.Save(1);
                }

                // Each resource is nulled after release, so a second Dispose finds nothing left
                // and does no work.
                if (recorder != null)
                {
                    recorder.Dispose();
                    recorder = null;
                }
                if (ConnectionTimer != null)
                {
                    ConnectionTimer.Elapsed -= new System.Timers.ElapsedEventHandler(ConnectionTimer_Elapsed);
                    ConnectionTimer.Dispose();
                    ConnectionTimer = null;
                }
                if (NoUpGradeStatusTimer != null)
                {
                    NoUpGradeStatusTimer.Dispose();
                    NoUpGradeStatusTimer = null;
                }

                if (mixer != null)
                {
                    // Removing a new delegate to the same method detaches the one added earlier,
                    // since delegate equality compares target and method.
                    mixer.DeviceAdded -= new EventHandler<EventArgs>(this.mixer_DeviceAdded);
                    mixer.CommunicationStarted -= new EventHandler<EventArgs>(this.mixer_CommunicationStarted);
                    mixer.CommunicationClosed -= new EventHandler<EventArgs>(this.mixer_CommunicationClosed);
                    mixer.GetFirmwareVersionResponseReceived -= new EventHandler<FirmwareVersionResponseReceivedArgs>(this.mixer_GetFirmwareVersionResponseReceived);
                    mixer.GetProfileResponseReceived -= new EventHandler<NimbleProfileReceivedArgs>(this.mixer_GetProfileResponseReceived);
                    mixer.GetInputMutingResponseReceived -= new EventHandler<BooleanResponseReceivedArgs>(this.mixer_GetInputMutingResponseReceived);
                    mixer.CommandErrorResponseReceived -= new EventHandler<CommandErrorReceivedArgs>(this.mixer_CommandErrorResponseReceived);
                    mixer.Disconnect(true);
                    mixer = null;
                    profile = null;
                    ConnectionTimer = null;
                }
            }
        }
		#endregion
	}
}
