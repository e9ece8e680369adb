/*
 * Keeps a local copy of the recording system's state (master identifier, system and local
 * recording, database connection, session started, public flag) and republishes every change as an
 * event. Messages received on the SystemConnection are queued in a MessageQueue, then routed by
 * service to a session or database MessageSwitch, whose handlers assign the public properties;
 * each setter raises its change event. A recorder object built on the same connection supplies
 * local recording status, errors and file events, which are re-raised with this object as sender.
 * Start starts queue processing and then broadcasts status requests, Stop stops the queue, and the
 * record methods broadcast session commands without changing local state.
 */
using System;

// EVTEVO Namespaces
using EVTEVO.Recording;
using EVTEVO.Protocol;
using EVTEVO.IO;
using EVTEVO.Protocol.Recording;
using EVTEVO.Protocol.Session;
using EVTEVO.Protocol.Database;

namespace EVTEVO.Networking.Services
{
    public class SystemComm
    {
        #region Fields

        /// <summary>
        /// The one connection used both to receive messages and to send every request and command;
        /// it is also passed to the recorder object.
        /// </summary>
        SystemConnection _syscon;
        /// <summary>
        /// Source of the recorder's online state, record status, errors and file events;
        /// RecorderOnline reads it live rather than caching a value.
        /// </summary>
        EventManagerRecorder _recorderEventObject;

        /// <summary>
        /// Handles only messages whose Service is Session; the database switch below handles only
        /// Database messages.
        /// </summary>
        Protocol.Session.MessageSwitch _sessionMessageSwitch;
        Protocol.Database.MessageSwitch _databaseMessageSwitch;
        /// <summary>
        /// Received messages are placed here instead of going straight to the switches; they reach
        /// the switches only through MessageAvailable.
        /// </summary>
        MessageQueue messageQueue;

        // Event Data
        string _masterID = "";
        /// <summary>
        /// Set from session status messages, while _localRecording is set from the recorder; as the
        /// property comments note, real recording also needs the recorder online.
        /// </summary>
        bool _systemRecording;
        bool _localRecording;
        bool _dbOnline;
        bool _masterStarted;
        /// <summary>
        /// Starts as true and stays so until a status message reports IsPrivate.
        /// </summary>
        bool _isPublic = true;

        // Recording event declaration
        short _recErrorCode;
        string _recErrorText = "";

        #endregion

        #region Events

        /// <summary>
        /// All these change events carry EventArgs.Empty, so listeners must read the matching
        /// property to learn the new value.
        /// </summary>
        public event EventHandler MasterIDChanged;
        public event EventHandler SystemRecordingChanged;
        public event EventHandler LocalRecordingChanged;
        public event EventHandler DatabaseOnlineChanged;
        public event EventHandler MasterStartedChanged;
        public event EventHandler IsPublicChanged;
        /// <summary>
        /// Unlike the change events, the recorder and file events carry the arguments received from
        /// the recorder object.
        /// </summary>
        public event RecorderErrorHandler RecorderErrorOcurred;
        public event EventHandler RecorderOnlineChanged;
        public event EventHandler<FileEventArgs> RecorderFileStarted;
        public event EventHandler<FileEventArgs> RecorderFileCompleted;

        #endregion

        /// <summary>
        /// Makes a new instance of the SystemCommObject;
        /// </summary>
        /// <param name="syscon"></param>
        public SystemComm(SystemConnection syscon)
        {
            _syscon = syscon;
            // Every message from the connection is handed to the queue; nothing is processed on
            // this event directly.
            _syscon.MessageReceived += new EventHandler<GenericEventArgs<Message>>(_syscon_MessageReceived);

            messageQueue = new MessageQueue();
            messageQueue.MessageAvailable += new EventHandler<GenericEventArgs<Message>>(messageQueue_MessageAvailable);

            _sessionMessageSwitch = new Protocol.Session.MessageSwitch();
            _databaseMessageSwitch = new Protocol.Database.MessageSwitch();

            // Status events and status responses are handled identically, so unsolicited updates
            // and replies to Start's request both refresh the same properties.
            _sessionMessageSwitch.StatusEventReceived += new EventHandler<Protocol.ProtocolMessageArgs<StatusMessage>>(_sessionMessageSwitch_StatusEventReceived);
            _sessionMessageSwitch.StatusResponseReceived += new EventHandler<Protocol.ProtocolMessageArgs<StatusMessage>>(_sessionMessageSwitch_StatusResponseReceived);
            _sessionMessageSwitch.LoadSessionEventReceived += new EventHandler<Protocol.ProtocolMessageArgs<LoadSessionMessage>>(_sessionMessageSwitch_LoadSessionEventReceived);
            // The DBStatus handlers keep the _sessionMessageSwitch prefix in their names but are
            // fed by the database switch.
            _databaseMessageSwitch.DatabaseStatusEventReceived += new EventHandler<Protocol.ProtocolMessageArgs<DatabaseStatusMessage>>(_sessionMessageSwitch_DBStatusEventReceived);
            _databaseMessageSwitch.DatabaseStatusResponseReceived += new EventHandler<Protocol.ProtocolMessageArgs<DatabaseStatusMessage>>(_sessionMessageSwitch_DBStatusResponseReceived);

            // The recorder object is given the same connection, so it gets its messages there
            // itself; SystemComm only subscribes to its results.
            _recorderEventObject = new EventManagerRecorder(_syscon);
            _recorderEventObject.OnlineChanged += new EventHandler(_recorderEventObject_OnlineChanged);
            _recorderEventObject.ErrorOccurred += new RecorderErrorHandler(_recorderEventObject_ErrorOccurred);
            _recorderEventObject.RecordStatusChanged += new RecordEventHandler(_recorderEventObject_RecordStatusChanged);
            _recorderEventObject.FileStarted += new EventHandler<FileEventArgs>(_recorderEventObject_FileStarted);
            _recorderEventObject.FileCompleted += new EventHandler<FileEventArgs>(_recorderEventObject_FileCompleted);
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the "MasterID".
        /// </summary>
        public string MasterID
        {
            get { return _masterID; }
            set
            {
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                _masterID = value;
                OnMasterIDChanged();
            }
        }

        /// <summary>
        /// Gets or sets the System Recording Status. NOTE: Actual recording status is determined by(Online && SystemRecording && LocalRecording)
        /// </summary>
        public bool SystemRecording
        {
            get { return _systemRecording; }
            set
            {
                _systemRecording = value;
                OnSystemRecordingChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Local Recording Status. NOTE: Actual recording status is determined by(Online && SystemRecording && LocalRecording)
        /// </summary>
        public bool LocalRecording
        {
            get { return _localRecording; }
            set
            {
                _localRecording = value;
                OnLocalRecordingChanged();
            }
        }

        /// <summary>
        /// Gets or sets the DatabaseConnection Status.
        /// </summary>
        public bool DatabaseOnline
        {
            get { return _dbOnline; }
            set
            {
                _dbOnline = value;
                OnDatabaseOnlineChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Session Started
        /// </summary>
        public bool MasterStarted
        {
            get { return _masterStarted; }
            set
            {
                _masterStarted = value;
                OnMasterStartedChanged();
            }
        }

        /// <summary>
        /// Gets or sets the IsPublic value.
        /// </summary>
        public bool IsPublic
        {
            get { return _isPublic; }
            set
            {
                _isPublic = value;
                OnIsPublicChanged();
            }
        }

        /// <summary>
        /// Gets the recorder status
        /// </summary>
        public bool RecorderOnline
        {
            // No backing field: each read asks the recorder object, and RecorderOnlineChanged
            // tells listeners when to read again.
            get { return _recorderEventObject.Online; }
        }

        /// <summary>
        /// Gets the SystemConnection Object that is used for SystemCommunication.
        /// </summary>
        public SystemConnection SysConnection
        {
            get { return _syscon; }
        }

        /// <summary>
        /// Gets or sets the SyncObject.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SyncObject
        {
            // Stored only on the connection, so setting it here and setting it on SysConnection
            // have the same effect.
            get { return _syscon.SyncObject; }
            set { _syscon.SyncObject = value; }
        }

        /// <summary>
        /// Gets or sets the WpfSyncObject.
        /// </summary>
        public System.Windows.Threading.DispatcherObject WpfSyncObject
        {
            get { return _syscon.WpfSyncObject; }
            set { _syscon.WpfSyncObject = value; }
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Starts message processing and requests status (sessioncontroller, recorder, database)
        /// </summary>
        public void Start()
        {
            // The queue is started before any request goes out, so replies enter a queue that is
            // already running.
            messageQueue.Start();

            // Messageswitch routing in this class covers only Session and Database services, so a
            // reply to this record status request is not handled here.
            RecordStatusRequestMessage recordStatusRequestMessage = new RecordStatusRequestMessage(Classes.Request);
            recordStatusRequestMessage.Destination = Addresses.LocalBroadcast;
            _syscon.SendMessage(recordStatusRequestMessage);

            // delay to avoid flooding the network with all requests at the same time
            System.Threading.Thread.Sleep(100);

            StatusRequestMessage statusRequestMessage = new StatusRequestMessage(Classes.Request);
            // Session status is asked on the system broadcast, while record and database status
            // are asked on the local broadcast.
            statusRequestMessage.Destination = Addresses.SystemBroadcast;
            _syscon.SendMessage(statusRequestMessage);

            // delay to avoid flooding the network with all requests at the same time
            System.Threading.Thread.Sleep(100);

            RequestDatabaseStatusMessage requestDBStatus = new RequestDatabaseStatusMessage(Classes.Request);
            requestDBStatus.Destination = Addresses.LocalBroadcast;
            _syscon.SendMessage(requestDBStatus);
        }

        /// <summary>
        /// Stops only the queue; subscriptions to the connection and the recorder remain in place.
        /// </summary>
        public void Stop()
        {
            messageQueue.Stop();
        }

        /// <summary>
        /// Sends the command (System Broadcast) to Start recording the current session.
        /// </summary>
        public void StartRecord()
        {
            // MasterIdentifier is left unset, which the overload below sets; StartNow asks for
            // recording to begin at once. Local properties change only when resulting status
            // events come back.
            LoadSessionMessage msg = new LoadSessionMessage(Classes.Command);
            msg.Destination = Addresses.SystemBroadcast;
            msg.StartNow = true;
            _syscon.SendMessage(msg);
        }

        /// <summary>
        /// Sends the command (System Broadcast) to Start recording the session.
        /// </summary>
        /// <param name="sessionName"></param>
        public void StartRecord(string sessionName)
        {
            LoadSessionMessage msg = new LoadSessionMessage(Classes.Command);
            // The name is sent as given, without any check for null or empty.
            msg.MasterIdentifier = sessionName;
            msg.Destination = Addresses.SystemBroadcast;
            msg.StartNow = true;
            _syscon.SendMessage(msg);
        }

        /// <summary>
        /// Sends the command (System Broadcast) to Pause the recording.
        /// </summary>
        public void PauseRecord()
        {
            PauseSessionMessage msg = new PauseSessionMessage(Classes.Command);
            msg.Destination = Addresses.SystemBroadcast;
            _syscon.SendMessage(msg);
        }

        /// <summary>
        /// Sends the command (System Broadcast) to Resume the recording.
        /// </summary>
        public void ResumeRecord()
        {
            ResumeSessionMessage msg = new ResumeSessionMessage(Classes.Command);
            msg.Destination = Addresses.SystemBroadcast;
            _syscon.SendMessage(msg);
        }

        /// <summary>
        /// Sends the command (System Broadcast) to end the recording.
        /// </summary>
        public void StopRecord()
        {
            StopSessionMessage msg = new StopSessionMessage(Classes.Command);
            msg.Destination = Addresses.SystemBroadcast;
            _syscon.SendMessage(msg);
        }
        #endregion

        #region Event Raising Methods

        /// <summary>
        /// Raises the MasterIDChanged event.
        /// </summary>
        public void OnMasterIDChanged()
        {
            // Public, so other code can raise the event without changing MasterID; it does nothing
            // when no listener is attached.
            if (MasterIDChanged != null)
            {
                MasterIDChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Raises the SystemRecordingChanged event.
        /// </summary>
        public void OnSystemRecordingChanged()
        {
            if (SystemRecordingChanged != null)
            {
                SystemRecordingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the LocalRecordingChanged event.
        /// </summary>
        public void OnLocalRecordingChanged()
        {
            if (LocalRecordingChanged != null)
            {
                LocalRecordingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the DatabaseOnlineChanged event.
        /// </summary>
        public void OnDatabaseOnlineChanged()
        {
            if (DatabaseOnlineChanged != null)
            {
                DatabaseOnlineChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the MasterStartedChanged event.
        /// </summary>
        public void OnMasterStartedChanged()
        {
            if (MasterStartedChanged != null)
            {
                MasterStartedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the IsPublicChanged event.
        /// </summary>
        public void OnIsPublicChanged()
        {
            if (IsPublicChanged != null)
            {
                IsPublicChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the RecorderError event. This event tells the system that the recorder has an error
        /// </summary>
        public void OnRecorderError(RecorderErrorArgs args)
        {
            // The args from the recorder are passed on unchanged, only the sender becomes this
            // object.
            if (RecorderErrorOcurred != null)
            {
                RecorderErrorOcurred(this, args);
            }
        }

        /// <summary>
        /// Raises the RecorderOnlineChanged event.
        /// </summary>
        public void OnRecorderOnlineChanged()
        {
            if (RecorderOnlineChanged != null)
            {
                RecorderOnlineChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the RecorderFileStarted event.
        /// </summary>
        /// <param name="args">The file event arguments</param>
        public void OnRecorderFileStarted(FileEventArgs args)
        {
            if (RecorderFileStarted != null)
            {
                RecorderFileStarted(this, args);
            }
        }

        /// <summary>
        /// Raises the RecorderFileCompleted event.
        /// </summary>
        /// <param name="args"></param>
        public void OnRecorderFileCompleted(FileEventArgs args)
        {
            if (RecorderFileCompleted != null)
            {
                RecorderFileCompleted(this, args);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Messages of any other service are ignored. Property setters run listeners synchronously
        /// inside this try, so an exception from a listener is caught and traced here, and the
        /// property assignments after it for that message are skipped.
        /// </summary>
        private void messageQueue_MessageAvailable(object sender, GenericEventArgs<Message> e)
        {
            try
            {
                if (e.Args.Service == EVTEVO.Protocol.Services.Session)
                    _sessionMessageSwitch.HandleMessage(sender, e.Args);
                else if (e.Args.Service == EVTEVO.Protocol.Services.Database)
                    _databaseMessageSwitch.HandleMessage(sender, e.Args);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("SystemComm: Error handling message: " + ex.Message);
            }
        }

        private void _syscon_MessageReceived(object sender, GenericEventArgs<Message> e)
        {
            // _syscon is passed as sender, and that sender is what the switches receive in
            // HandleMessage.
            messageQueue.Enqueue(_syscon, e.Args);
        }

        private void _sessionMessageSwitch_StatusResponseReceived(object sender, ProtocolMessageArgs<StatusMessage> e)
        {
            // One status message raises up to four change events, in the order MasterID,
            // SystemRecording, MasterStarted, IsPublic; a listener of an early event still sees
            // old values for the later properties.
            MasterID = e.Message.CurrentMasterIdentifier;
            SystemRecording = e.Message.IsRecording;
            MasterStarted = e.Message.SessionStarted;
            // Inverted flag: a message with IsPrivate true sets IsPublic false.
            IsPublic = !e.Message.IsPrivate;
        }

        private void _sessionMessageSwitch_StatusEventReceived(object sender, ProtocolMessageArgs<StatusMessage> e)
        {
            System.Diagnostics.Trace.TraceInformation("Status Event Received");
            MasterID = e.Message.CurrentMasterIdentifier;
            SystemRecording = e.Message.IsRecording;
            MasterStarted = e.Message.SessionStarted;
            IsPublic = !e.Message.IsPrivate;
        }

        private void _sessionMessageSwitch_LoadSessionEventReceived(object sender, ProtocolMessageArgs<LoadSessionMessage> e)
        {
            System.Diagnostics.Trace.TraceInformation("Load Session Event Received");
            // Only MasterID is taken from the load message; recording state is refreshed by asking
            // for record status instead.
            MasterID = e.Message.MasterIdentifier;

            System.Diagnostics.Trace.TraceInformation("Requesting Record Status...");

            RecordStatusRequestMessage recordStatusRequestMessage = new RecordStatusRequestMessage(Classes.Request);
            recordStatusRequestMessage.Destination = Addresses.LocalBroadcast;
            _syscon.SendMessage(recordStatusRequestMessage);
        }

        private void _sessionMessageSwitch_DBStatusResponseReceived(object sender, ProtocolMessageArgs<DatabaseStatusMessage> e)
        {
            // Status responses and status events both write IsConnected directly, so the latest
            // message of either kind wins.
            DatabaseOnline = e.Message.IsConnected;
        }

        private void _sessionMessageSwitch_DBStatusEventReceived(object sender, ProtocolMessageArgs<DatabaseStatusMessage> e)
        {
            DatabaseOnline = e.Message.IsConnected;
        }

        private void _recorderEventObject_RecordStatusChanged(object sender, RecordEventArgs args)
        {
            // True only for the recording status; any other status sets LocalRecording to false.
            LocalRecording = (args.Status == EVTEVO.Recording.RecorderStatus.recording);
        }

        private void _recorderEventObject_OnlineChanged(object sender, EventArgs e)
        {
            // Raised before LocalRecording is recomputed, so RecorderOnlineChanged listeners still
            // see the previous LocalRecording value.
            OnRecorderOnlineChanged();

            // Recomputed from the recorder's current record status, because a status change may
            // have been missed while the recorder was offline.
            LocalRecording = (_recorderEventObject.RecordStatus == EVTEVO.Recording.RecorderStatus.recording);
        }

        private void _recorderEventObject_ErrorOccurred(object sender, RecorderErrorArgs args)
        {
            OnRecorderError(args);
        }

        private void _recorderEventObject_FileCompleted(object sender, FileEventArgs e)
        {
            OnRecorderFileCompleted(e);
        }

        private void _recorderEventObject_FileStarted(object sender, FileEventArgs e)
        {
            OnRecorderFileStarted(e);
        }
        #endregion	
    }
}
