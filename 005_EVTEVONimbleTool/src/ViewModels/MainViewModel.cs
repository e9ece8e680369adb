using Caliburn.Micro;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Mixers.Nimble;
using EVTEVO.NimbleTool.Models;
using EVTEVO.NimbleTool.SupportFiles;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace EVTEVO.NimbleTool.ViewModels
{
	///<summary>
	/// The Main controller view of the window.
	///</summary>
	public class MainViewModel : Conductor<object>, IDisposable
	{
		private AudioDevice myMixer;
		private InputsViewModel myInputs;
		private BlankViewModel _blankModel;
		private OptionsViewModel myOptions;
		private ThesyconSDKWrapper thesyconWrapper;
		private Visibility goBackVisible = Visibility.Collapsed;
		private Visibility mainViewVisibility;
		private bool isVisible;
		private bool confirmation;
		private bool isFirmwareUpdate;

        private double opacityChangeHolder = 100.0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MainViewModel"/> class.
		/// </summary>
		public MainViewModel()
		{
			CreateListAndEvents();
			DisplayName = string.Empty;
		}

		///<summary>
		/// Gets the application title to be displayed in the user interface.
		///</summary>
		public string ApplicationTitle
		{
			get { return "Nimble Configuration"; }

		}

		/// <summary>
		/// Gets the software version to be displayed in th ui.
		/// </summary>
		public string SoftwareVersion
		{
			get
			{
				var version = Assembly.GetExecutingAssembly().GetName().Version;
				string sVersion = version.ToString(3);
				return string.Format("Software Version: {0}", sVersion);
			}
		}

		/// <summary>
		/// Mixers the installed version.
		/// </summary>
		/// <value>
		/// The mixer version.
		/// </value>
		public string MixerVersion
		{
			get
			{
				// Empty when the firmware version is null or empty, so nothing shows before the
				// mixer has reported it.
				if (!string.IsNullOrEmpty(myMixer.FirmwareVersion))
					return string.Format("Mixer Version {0}", myMixer.FirmwareVersion);
				else
					return string.Empty;
			}
		}

		///<summary>
		/// Gets the copy right information to be displayed in the UI.
		///</summary>
		public string CopyRightInformation
		{
			// The year comes from the local clock each time the property is read.
			get { return string.Format("Copyright © 1981-{0} Northwind Media Systems, Inc.", DateTime.Now.Year); }
		}

		/// <summary>
		/// Gets or sets the visibility of the main view.
		/// </summary>
		public Visibility MainViewVisibility
		{
			get { return mainViewVisibility; }
			set
			{
				mainViewVisibility = value;
				NotifyOfPropertyChange(() => MainViewVisibility);
			}
		}

		public Visibility GoBackVisibility
		{
			get { return goBackVisible; }
			set
			{
				goBackVisible = value;
				NotifyOfPropertyChange(() => GoBackVisibility);
			}
		}

		public bool ConfirmationNeeded
		{
			get { return confirmation; }
			set 
			{
				confirmation = value;
				NotifyOfPropertyChange(() => ConfirmationNeeded);
			}

		}

		///<summary>
		/// Gets or sets a value indicating whether this <see cref="MainViewModel"/> is connected.
		///</summary>
		public bool IsConnected
		{
			get { return myMixer.IsConnected; }
			set
			{
				myMixer.IsConnected = value;
				NotifyOfPropertyChange(() => IsConnected);
			}
		}

		public double ConnectionLossOpacity
		{
			get { return opacityChangeHolder; }
			set
			{
				opacityChangeHolder = value;
				NotifyOfPropertyChange(() => ConnectionLossOpacity);
			}
		}

		#region Mixer Events

		/// <summary>
		/// Mixer completion task, used to create the user interface.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EVTEVO.NimbleTool.SupportFiles.LoadCompleteArgs"/> instance containing the event data.</param>
		private void myMixer_FinishLoading(object sender, LoadCompleteArgs e)
		{
			// The firmware check decides which view is shown, and MixerVersion is refreshed only
			// after loading has filled in the firmware version.
			ValidateFirmwareVersion();

			NotifyOfPropertyChange(() => MixerVersion);
		}

		/// <summary>
		/// Mixer events that lets the user know something unusual happened.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EVTEVO.NimbleTool.SupportFiles.GeneralErrorArgs"/> instance containing the event data.</param>
		private void myMixer_ErrorOccured(object sender, GeneralErrorArgs e)
		{
			// The message is tested before the type, so "Lost Connection" wins whatever type it
			// carries.
			if (e.Message.Equals("Lost Connection"))
			{
				MainViewVisibility = Visibility.Collapsed;
				_blankModel = new BlankViewModel("Mixer not connected." + Environment.NewLine + "Please check the USB connection.", 250);
				ActivateItem(_blankModel);
			}
			else if(e.Type.Equals("Device Present"))
			{
				MainViewVisibility = Visibility.Collapsed;
				_blankModel = new BlankViewModel(e.Message, 50);
				ActivateItem(_blankModel);
			}
			else
			{
				MessageBoxResult result = MessageBoxResult.Cancel;
				// Invoke blocks until the user dismisses the box.
				Application.Current.Dispatcher.Invoke(() =>
				{
					result =  MessageBox.Show(e.Message, e.Type,
						MessageBoxButton.OK, MessageBoxImage.Information);
				});
				
			}
		}

		#endregion

		#region Conductor Events

		///<summary>
		/// Screen action when view is loaded into the ui.
		///</summary>
		protected override void OnActivate()
		{
			base.OnActivate();
			Connect();  //creates the instance of everything that is needed.
		}

		///<summary>
		/// Screen action when view is being unloaded from the ui.
		///</summary>
		protected override void OnDeactivate(bool close)
		{
			base.OnDeactivate(close);
			CloseConnection();
		}

		///<summary>
		/// Screen event that fires when a action that would close this view is selected by the user.
		///</summary>
		///<param name="callback"></param>
		public override void CanClose(Action<bool> callback)
		{
			// While an upload is running every close request is refused.
			if (isFirmwareUpdate)
			{
				callback(false);
			}
			else
			{
				callback(true);
			}
		}

		#endregion

		#region Thesycon Events
		/// <summary>
		/// Firmware events on cancel
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void thesyconWrapper_FirmwareUploadCancelled(object sender, EventArgs e)
		{
			var result = MessageBoxResult.Cancel;
			Application.Current.Dispatcher.Invoke((Action)(() =>
			{
				// The flag is cleared before the dialog so the view can be closed again once the
				// user has seen the error.
				isFirmwareUpdate = false;
				result = MessageBox.Show("The firmware update process has encountered an error.", "Error",
					MessageBoxButton.OK, MessageBoxImage.Error);
				myOptions.SetFirmwareStatus(0);
				IsConnected = true;
			}));
		}

		/// <summary>
		/// Firmware events when complete.
		/// </summary>
		private void thesyconWrapper_FirmwareUploadCompleted(object sender, EventArgs e)
		{
			// Upload events are marshalled onto the UI thread because they update bound properties
			// and show a dialog.
			Application.Current.Dispatcher.Invoke(() =>
			{
				isFirmwareUpdate = false;
				myOptions.ShowUpdateProgress = Visibility.Collapsed;
				myOptions.SetFirmwareStatus(1);

				var result = MessageBoxResult.Cancel;
				result = MessageBox.Show("Your firmware update is complete.", "Message",
					MessageBoxButton.OK, MessageBoxImage.Information);
				if(result == MessageBoxResult.OK || result == MessageBoxResult.Cancel)
				{
					myMixer.AddEventListening();
				}
			});
		}

        private void thesyconWrapper_FirmwareUploadProgress(object sender, DFUOperationStatusEventArgs e)
		{
			// Mixer event listening is dropped on every progress report and only added back once
			// the completion dialog has been dismissed.
			myMixer.RemoveEventListening();
			Application.Current.Dispatcher.Invoke(() =>
			{
				// Setting this flag makes CanClose refuse to close the view until a completed or
				// cancelled event clears it.
				isFirmwareUpdate = true;
				// Always false here, which marks the mixer as disconnected for the length of the
				// upload.
				IsConnected = !isFirmwareUpdate;
				myOptions.UpdateProgress = e.OperationStatus.GetPercentage();
			});
		}

		#endregion

		#region View Events

		public void AdvancedExecute()
		{
			// Does nothing until an options view exists, which happens once the firmware check has
			// run.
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


		public void ShowOptions(bool displayFirmwareUpdate)
		{
			MainViewVisibility = Visibility.Collapsed;
			GoBackVisibility = Visibility.Visible;

			if (displayFirmwareUpdate)
			{
				// For an outdated mixer the tab pages are disabled and the mixer is marked
				// disconnected, so only the firmware update is offered.
				IsConnected = false;
				myOptions.HasOldFirmware = true;
				myOptions.CanUseTabPages = false;
			}
			
			// The buffer size list shows the size the driver is at now.
			myOptions.InitialBufferSetting();
			ActivateItem(myOptions);
		}

		public void SetConfirmation()
		{
			myMixer.Mixer.GetProfile();
		}

		/// <summary>
		/// Opens the given address.
		/// </summary>
		/// <param name="url">The address to open.</param>
		public void NavigateToURL(string url)
		{
			Process.Start(new ProcessStartInfo(url));
		}
		#endregion

		#region Helpers

		/// <summary>
		/// Implements all of the functionality.
		/// </summary>
		private void CreateListAndEvents()
		{
			try
			{
				myMixer = new AudioDevice();
				myMixer.FinishLoading += myMixer_FinishLoading;
				myMixer.ErrorOccured += myMixer_ErrorOccured;
				thesyconWrapper = new ThesyconSDKWrapper();
				thesyconWrapper.EnumerateDevices();
				thesyconWrapper.FirmwareUploadCancelled += thesyconWrapper_FirmwareUploadCancelled;
				thesyconWrapper.FirmwareUploadCompleted += thesyconWrapper_FirmwareUploadCompleted;
				thesyconWrapper.FirmwareUploadProgress += thesyconWrapper_FirmwareUploadProgress;
			}
			catch (Exception exc)
			{
				Trace.TraceError(exc.Message);
				// The error is logged and then rethrown, so construction fails rather than leaving
				// a half-wired view model.
				throw;
			}
		}

		/// <summary>
		/// Connects this instance is a new mixer was found.  It will then create a new instance.  If there was already an instance created
		/// then the device will be created using the enum of that class.
		/// </summary>
		private void Connect()
		{
			if (myMixer == null)
			{
				myMixer = new AudioDevice();                
				myMixer.FinishLoading += myMixer_FinishLoading;
				myMixer.ErrorOccured += myMixer_ErrorOccured;
			}

			
			myMixer.CreateDevice();
		}

		/// <summary>
		/// Validates the firmware version of the connected device.  If it is older than what the tool expects the firmware update
		/// options are shown; if it is newer the user is told to update the tool and the view is closed.
		/// </summary>
		private void ValidateFirmwareVersion()
		{
			var version = Assembly.GetExecutingAssembly().GetName().Version.ToString(1);
			int nVersion = Convert.ToInt32(version);
			var mVersion = myMixer.FirmwareVersion.Split('.');
			int mCheck = Convert.ToInt32(mVersion[0]);
			if (mCheck < nVersion)
			{
				var profile = NimbleProfile.GetDefaultProfile();
				myOptions = new OptionsViewModel(myMixer, thesyconWrapper);
				ShowOptions(true);
				    
			}
			else  if(mCheck > nVersion)
			{
				var result = MessageBoxResult.Cancel;
				Application.Current.Dispatcher.Invoke(() =>
				{
					result = MessageBox.Show("Your configuration tool is out of date compared to your mixer," + Environment.NewLine + "please update the tool.", "Information",
						MessageBoxButton.OK, MessageBoxImage.Information);
				});
				if (result == MessageBoxResult.OK || result == MessageBoxResult.Cancel)
				{ 
					// TryClose goes through CanClose, so it succeeds only when no firmware upload
					// is running.
					this.TryClose();
				}
            }
			else
			{
				SetGuiForDisplay();
			}
		}

		/// <summary>
		/// Shows the inputs.
		/// </summary>
		private void ShowInputs()
		{
			// The inputs are shown only once the VU level source is prepared; otherwise the user
			// gets an error box.
			if (myMixer.AudioLevels.Prepared)
			{
				// The placeholder is deactivated and released first so the inputs take its place
				// as the active item.
				if (_blankModel != null)
				{
					DeactivateItem(_blankModel, true);
					_blankModel = null;
				}
				ActivateItem(myInputs);
			}
			else
			{
				MessageBox.Show("Failed to connect to class to creates VU levels.", "EVTEVO.Audio", 
					MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Sets the GUI for display.
		/// </summary>
		private void SetGuiForDisplay()
		{
			MainViewVisibility = Visibility.Visible;
			GoBackVisibility = Visibility.Collapsed;
			myInputs = new InputsViewModel(myMixer);
			myOptions = new OptionsViewModel(myMixer, thesyconWrapper);
			if (myMixer.Mixer.IsConnected)
			{
				IsConnected = true;
			}
			else
			{
				IsConnected = false;
			}

			ShowInputs();
		}

		/// <summary>
		/// Closes the open connection.
		/// </summary>
		private void CloseConnection()
		{
			if (myMixer != null)
			{
				if (myMixer.Mixer != null)
				{
					// Settings are saved only when the mixer is still connected.
					if (myMixer.Mixer.IsConnected)
					{
						Task.Run(() => myMixer.Mixer.Save(1)).Wait();
					}
				}
				DeactivateItem(myInputs, true);
				// Handlers are detached before Dispose so the disposed device no longer calls back
				// into this view model.
				myMixer.ErrorOccured -= myMixer_ErrorOccured;
				myMixer.FinishLoading -= myMixer_FinishLoading;
				myMixer.Dispose();
				// Clearing the field makes the next Connect build a new AudioDevice.
				myMixer = null;
			}
			GC.Collect();
			if (myOptions != null)
			{
				DeactivateItem(myOptions, true);

			}
		}
		#endregion

		#region IDisposable members
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Each field is nulled after disposal, so a second call does nothing.
				if (myInputs != null)
				{
					myInputs.Dispose();
					myInputs = null;
				}
				if (myMixer != null)
				{
					myMixer.Dispose();
					myMixer = null;
				}
			}
		}
		#endregion
	}
}
