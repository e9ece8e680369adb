using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.P306;
using EVTEVO.P306Tool.SupportFiles;
using System.Management;
using System.Diagnostics;
using System.Windows;

using EVTEVO.Audio;
using System.Timers;

namespace EVTEVO.P306Tool.Models
{
  public class AudioDevice : INotifyPropertyChanged, IDisposable
  {
    #region Private variables

    private P306Mixer mixer;
    private P306Profile profile;
    private bool connected;
    private bool pullProfile;
    private Visibility IsAudioBlockMarkerEnabled;
    private string firmwareVersionNumber = string.Empty;
    private Timer ConnectionTimer;
    private Timer NoUpGradeStatusTimer;

    private Recorder recorder;

    private static string InputDeviceDriver = "EVTEVO P306 ASIO Driver";

    private IList<string> deviceDrivers;

    #endregion Private variables

    #region AudioDevice Constructor

    /// <summary>
    /// Intializes a new instance of the Audio Device Class
    /// </summary>
    public AudioDevice()
    {
    }

    #endregion AudioDevice Constructor

    #region Public Events

    /// <summary>
    /// This event is used to notify when properties change in the view models.
    /// As the bindings occure datacontext will fire this event to notify of the change
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Used to notify of different types of errors that occure
    /// </summary>
    public event EventHandler<GeneralErrorArgs> ErrorOccured;

    /// <summary>
    /// Used to notify the viewmodel that the load has completed
    /// </summary>
    public event EventHandler<LoadCompleteArgs> FinishLoading;

    #endregion Public Events

    #region Public Methods

    public void CreateDevice()
    {
      // Builds a new mixer only when none exists or the current one is not connected.
      if (mixer == null || !mixer.IsConnected)
      {
        ValidateDeviceConnected();
      }
    }

    #endregion Public Methods

    #region Public Properties

    /// <summary>
    /// class used to communicate along with send commands to the audio device
    /// </summary>
    public P306Mixer Mixer
    {
      get { return mixer; }
      set
      {
        mixer = value;
        NotifyPropertyChange("Mixer");
      }
    }

    /// <summary>
    /// Breaks down a Profile Object with all of its individual parts for populating view models
    /// </summary>
    public P306Profile Profile
    {
      get { return profile; }
      set
      {
        profile = value;
        NotifyPropertyChange("Profile");
      }
    }

    /// <summary>
    /// Records the audio input of the device to provide the VU levels.
    /// </summary>
    public Recorder AudioLevels
    {
      get { return recorder; }
      set
      {
        recorder = value;
        NotifyPropertyChange("AudioLevels");
      }
    }

    /// <summary>
    /// device is currently connected.
    /// </summary>
    public bool IsConnected
    {
      get { return connected; }
      set
      {
        connected = value;
        NotifyPropertyChange("IsConnected");
      }
    }

    public Visibility AudioBlockMarkerEnable
    {
      get { return IsAudioBlockMarkerEnabled; }
      set
      {
        IsAudioBlockMarkerEnabled = value;
        NotifyPropertyChange("AudioBlockMarkerEnable");
      }
    }

    public string FirmwareVersion
    {
      get { return firmwareVersionNumber; }
      set
      {
        firmwareVersionNumber = value;
        NotifyPropertyChange("FirmwareVersion");
      }
    }

    #endregion Public Properties

    #region Private Events

    private void mixer_CommandErrorResponseReceived(object sender,
      CommandErrorReceivedArgs e)
    {
      var message = string.Empty;
      var errorType = string.Empty;
      // An unlisted code still raises ErrorOccured, with both texts empty.
      switch (e.ErrorMessage)
      {
        case SuccessCodes.Failure:
          message = "Generic Failure with audio device.";
          errorType = "General Failure";
          break;

        case SuccessCodes.ProfileWriteFailure:
          message = "Error saving profile to audio device, Please try again.";
          errorType = "Profile Save Failure";
          break;

        case SuccessCodes.InvalidCommand:
          message = "An invalid command has been issued, Please try again.";
          errorType = "Invalid Command Failure";
          break;

        case SuccessCodes.InvalidParameter:
          message = "An invalid parameter has been issued, Please try again.";
          errorType = "Invalid Parameter Failure";
          break;

        case SuccessCodes.InvalidChecksum:
          message = "An invalid checksum detected, Please try again.";
          errorType = "Invalid Checksum Failure";
          break;

        case SuccessCodes.ProfileSizeInvalid:
          message = "You have a corrupt profile, please load the Default Profile.";
          errorType = "Invalid Profile Size Failure";
          break;
      }
      HandleErrors(errorType, message);
    }

    private void mixer_SetProfileResponseReceived(object sender,
      ProfileVersionResponseReceivedArgs e)
    {
      SetPositions();
      DoConvertion();
    }

    private void mixer_GetInputMutingResponseReceived(object sender,
      BooleanResponseReceivedArgs e)
    {
      // Only input indices 0 to 5 are applied; any other index in the reply is ignored.
      if (e.Message.Parameters[0] >= 0 && e.Message.Parameters[0] <= 5)
      {
        profile.AudioInputs[e.Message.Parameters[0]].IsMuted = e.BooleanValue;
      }
    }

    /// <summary>
    /// Event that is fired when you call GetProfile() from the mixer class
    /// </summary>
    /// <param name="sender">
    /// P306Mixer method
    /// </param>
    /// <param name="e">
    /// P306ProfileReceivedArgs
    /// </param>
    private void mixer_GetProfileResponseReceived(object sender, P306ProfileReceivedArgs e)
    {
      ReceivedProfile(e.Profile, false);
    }

    /// <summary>
    /// This event is fired after calling GetUpdgradeStatus() to check the upgrade status
    /// </summary>
    /// <param name="sender">
    /// P306Mixer method
    /// </param>
    /// <param name="e">
    /// UpgradeStatusReceivedArgs
    /// </param>
    private void mixer_UpgradeStatusReceived(object sender, UpgradeStatusReceivedArgs e)
    {
      // Stopped first so the one-second timeout cannot report a status that has already arrived.
      NoUpGradeStatusTimer.Stop();
      // The profile is only fetched on the success path. A failed update loads the default
      // profile, and a failed microphone update leaves the firmware version and profile unchanged.
      if (e.UpgradeStatus == UpgradeStatus.LastUpdateFailure)
      {
        Profile = P306Profile.GetDefaultProfile();
        HandleErrors("UpgradeStatus Failure", "The previous firmware update was unsuccessful, please try again.");
      }
      else if (e.MicUpdateStatuses.Contains(MicUpdateStatus.Failed))
      {
        HandleErrors("MicUpdateStatus Error", "Updating of one or more microphones was unsuccessful, reboot the P306 and try again.");
      }
      else
      {
        FirmwareVersion = e.FirmwareVersion;
        mixer.GetProfile();
      }
    }

    /// <summary>
    /// This event is fired when the mixer device is added
    /// </summary>
    /// <param name="sender">
    /// P306Mixer method
    /// </param>
    /// <param name="e">
    /// EventArgs
    /// </param>
    private void mixer_DeviceAdded(object sender, EventArgs e)
    {
      Connect();
    }

    /// <summary>
    /// This event is fired when the connection is closed between the app and mixer
    /// </summary>
    /// <param name="sender">
    /// P306Mixer method
    /// </param>
    /// <param name="e">
    /// EventArgs
    /// </param>
    private void mixer_CommunicationClosed(object sender, EventArgs e)
    {
      // Reports a lost connection only once, after a connection was made; further close events are
      // ignored.
      if (IsConnected)
      {
        IsConnected = false;
        NotifyPropertyChange("IsConnected");
        HandleErrors("Lost Connection", "Lost Connection");
      }
    }

    /// <summary>
    /// This event is fired when the connection between the app and mixer is opened
    /// </summary>
    /// <param name="sender">
    /// P306Mixer method
    /// </param>
    /// <param name="e">
    /// EventArgs
    /// </param>
    private void mixer_CommunicationStarted(object sender, EventArgs e)
    {
      // Guarded on both flags so a repeated start event does not set up the recorder again.
      if (mixer.IsConnected && !IsConnected)
      {
        ConnectionTimer.Stop();
        mixer.StartDeviceNotification();

        try
        {
          IsConnected = true;
          recorder.Initialize();
          recorder.SetInputDevice(InputDeviceDriver);
          recorder.Prepare();
          // Without a prepared recorder the upgrade status is never requested, so no profile is
          // loaded.
          if (recorder.Prepared)
          {
            // The timer is started before the request, so a quick reply can still stop it.
            NoUpGradeStatusTimer.Start();
            mixer.GetUpgradeStatus();
          }
          else
          {
            HandleErrors("EVTEVO.Audio", "Failed to connect to class to creates VU levels.");
          }
        }
        catch (Exception ex)
        {
          this.HandleErrors(ex.Source, ex.Message);
        }
      }
    }

    /// <summary>
    /// System.Timers raises Elapsed on a thread-pool thread, so ErrorOccured is raised from there,
    /// not from the UI thread.
    /// </summary>
    private void NoUpGradeStatusTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      NoUpGradeStatusTimer.Stop();
      this.HandleErrors("Upgrade Time Out",
       "Mixer not connected." + Environment.NewLine +
        "Please check the power and USB connection." + Environment.NewLine +
        "Then restart the application.");
    }

    private void ConnectionTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      // Stopped here because this timer repeats by default; the handler reports one timeout per
      // Connect call.
      ConnectionTimer.Stop();
      this.HandleErrors("Connection Time Out",
        "Mixer not connected." + Environment.NewLine +
        "Please check the power and USB connection." + Environment.NewLine +
        "Then restart the application.");
    }

    #endregion Private Events

    #region Private Methods

    /// <summary>
    /// Used to validate that a device is connect
    /// </summary>
    private void ValidateDeviceConnected()
    {
      try
      {
        // Manufacturer must contain the text and Name must match exactly. When no device matches,
        // no error is raised.
        using (var moSearcher = new ManagementObjectSearcher("Select * FROM Win32_SoundDevice"))
        {
          using (var moCollection = moSearcher.Get())
          {
            foreach (ManagementObject mo in moCollection)
            {
              if (Convert.ToString(mo.GetPropertyValue("Manufacturer")).Contains("Justice AV Solutions") &&
                mo.GetPropertyValue("Name").ToString().Equals("EVTEVO P306"))
              {
                CreateListAndEvents();
              }
            }
          }
        }
      }
      catch (Exception)
      {
        HandleErrors("Device Present", "The Nimble is currently not plugged in, or the drivers are not installed.");
      }
    }

    /// <summary>
    /// creates the a list of mixers, object to send commands to the audio device, adds events to the commands, and finds
    /// what port the mixer is connected to.
    /// </summary>
    private void CreateListAndEvents()
    {
      try
      {
        mixer = new P306Mixer();
        // Captures the dispatcher of the calling thread, so this should run on the UI thread.
        mixer.SyncObject = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        mixer.CommunicationStarted += mixer_CommunicationStarted;
        mixer.CommunicationClosed += mixer_CommunicationClosed;
        mixer.DeviceAdded += mixer_DeviceAdded;
        mixer.UpgradeStatusReceived += mixer_UpgradeStatusReceived;
        mixer.GetProfileResponseReceived += mixer_GetProfileResponseReceived;
        mixer.GetInputMutingResponseReceived += mixer_GetInputMutingResponseReceived;
        mixer.SetProfileResponseReceived += mixer_SetProfileResponseReceived;
        mixer.CommandErrorResponseReceived += mixer_CommandErrorResponseReceived;

        profile = new P306Profile();
        recorder = new Recorder();

        // Both timers must exist before Connect, which starts ConnectionTimer. The connection gets
        // 3 s; the upgrade status gets a single 1 s window.
        ConnectionTimer = new Timer();
        ConnectionTimer.Interval = 3000.0;
        ConnectionTimer.Elapsed += ConnectionTimer_Elapsed;
        NoUpGradeStatusTimer = new Timer();
        NoUpGradeStatusTimer.Interval = 1000.0;
        NoUpGradeStatusTimer.Elapsed += NoUpGradeStatusTimer_Elapsed;
        NoUpGradeStatusTimer.AutoReset = false;
        Connect();
      }
      catch (Exception ex)
      {
        Trace.TraceError(ex.Message);
        // Rethrown after tracing so the caller reports it.
        throw;
      }
    }

    private void Connect()
    {
      if (mixer != null && !mixer.IsConnected)
      {
        // Started before connecting; CommunicationStarted stops it when the link opens within 3 s.
        ConnectionTimer.Start();
        mixer.Connect();
      }
    }

    /// <summary>
    /// Re-maps positions of the inputs
    /// </summary>
    /// <param name="_profile">
    /// Received Profile
    /// </param>
    /// <param name="_isSavedProfile">
    /// Indicates that this is a saved profile
    /// </param>
    private void ReceivedProfile(P306Profile _profile, bool _isSavedProfile)
    {
      //pull profile after saving
      if (_isSavedProfile || pullProfile)
      {
        profile = _profile ?? P306Profile.GetDefaultProfile();

        pullProfile = false;
        if (_isSavedProfile)//save
        {
          // The checksum is taken from the default profile, and the format revision goes up by one
          // on every save.
          var defaultProfile = P306Profile.GetDefaultProfile();
          profile.Checksum = defaultProfile.Checksum;
          profile.ProfileFormatVersionRevision += 1;
          // When disconnected, nothing is sent and the profile stays in its sign-flipped form.
          if (mixer.IsConnected)
          {
            mixer.SetProfile(profile);
          }
        }
        else//get
        {
          SetPositions();
          DoConvertion();
        }
      }
      else
      {
        // A null profile from the device falls back to the default profile.
        if (_profile == null)
        {
          profile = P306Profile.GetDefaultProfile();
        }
        else
        {
          profile = _profile;
        }
        SetPositions();
        DoConvertion();
      }
    }

    /// <summary>
    /// Inputs are numbered 1 to n across the whole profile. Each output's mix-minus entries restart
    /// at 1, so two outputs of three entries give 1,2,3 and 1,2,3.
    /// </summary>
    private void SetPositions()
    {
      // inputs
      int position = 1;
      foreach (var input in profile.AudioInputs)
      {
        input.Position = position;
        position++;
      }

      //outputs
      position = 1;
      for (int i = 0; i < profile.AudioOutputs.Count; i++)
      {
        foreach (var audio in profile.AudioOutputs[i].MixMinusAttenuations)
        {
          audio.Position = position;
          position++;
        }
        position = 1;
      }
    }

    /// <summary>
    /// Flips the sign of every mix-minus attenuation, so two calls restore the first values (12
    /// becomes -12, then 12 again). It runs after each profile load and before each save, and the
    /// set-profile reply runs it once more, which flips the saved profile back for the view.
    /// </summary>
    private void DoConvertion()
    {
      for (int x = 0; x < profile.AudioOutputs.Count; x++)
      {
        foreach (var audio in profile.AudioOutputs[x].MixMinusAttenuations)
        {
          audio.Attenuation = audio.Attenuation * -1;
        }
      }
      FireEvents eve = new FireEvents();
      // FinishLoading is raised on every conversion, including the one made just before a save.
      eve.FireEvent(FinishLoading, new LoadCompleteArgs());
    }

    private void NotifyPropertyChange(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Adds the device added listener to the mixer and connects
    /// </summary>
    public void AddEventListening()
    {
      // Requires a mixer. Each call adds another subscription, so pair it with
      // RemoveEventListening.
      mixer.DeviceAdded += mixer_DeviceAdded;
      Connect();
    }

    /// <summary>
    /// Removes the device added listener from the mixer to prevent multiple messages from being fired
    /// </summary>
    public void RemoveEventListening()
    {
      mixer.DeviceAdded -= mixer_DeviceAdded;
    }

    public void SaveProfile(int value)
    {
      // A value of 1 sends the current profile to the device. Any other value re-reads it from the
      // device, and only while connected.
      if (value == 1)
      {
        DoConvertion();
        ReceivedProfile(profile, true);
      }
      else if (mixer.IsConnected)
      {
        pullProfile = true;
        mixer.GetProfile();
      }
    }

    #endregion Public Methods

    #region IDisposable methods

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void HandleErrors(String _source, String _message)
    {
      FireEvents eve = new FireEvents();
      eve.FireEvent(ErrorOccured, new GeneralErrorArgs(_source, _message));
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (recorder != null)
        {
          recorder.Dispose();
          recorder = null;
        }

        if (ConnectionTimer != null)
        {
          ConnectionTimer.Elapsed -= ConnectionTimer_Elapsed;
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
          mixer.DeviceAdded -= mixer_DeviceAdded;
          mixer.CommunicationStarted -= mixer_CommunicationStarted;
          mixer.CommunicationClosed -= mixer_CommunicationClosed;
          mixer.UpgradeStatusReceived -= mixer_UpgradeStatusReceived;
          mixer.GetProfileResponseReceived -= mixer_GetProfileResponseReceived;
          mixer.GetInputMutingResponseReceived -= mixer_GetInputMutingResponseReceived;
          mixer.CommandErrorResponseReceived -= mixer_CommandErrorResponseReceived;
          // The mixer is disconnected only after its handlers are removed, so no handler runs
          // during disposal.
          mixer.Disconnect(true);
          mixer = null;
          profile = null;
          ConnectionTimer = null;
        }
      }
    }

    #endregion IDisposable methods
  }
}
