/*
 * Tracks the state of a remote session manager over a system connection and exposes it as
 * read-only properties and change events. Incoming messages are routed by service to a session
 * switch or a registration switch. Their handlers update the shared fields under one lock and
 * raise events only when a value actually differs. The manager is found by broadcasting status
 * requests: once on registration, then every 10 seconds until a status response or event arrives,
 * and again whenever a device or client offering the session service appears. Public commands are
 * only broadcast; local state changes when the manager's replies come back.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Session;
using EVTEVO.Protocol.Registration;


namespace EVTEVO.Networking.Services
{
    public class EventManagerSessionControl : ISessionControl
    {
        public event EventHandler SessionStarted;
        public event EventHandler SessionEnded;
        public event EventHandler SessionChanged;
        public event EventHandler SessionLoaded;
        public event EventHandler RecordingChanged;
        public event EventHandler PrivateChanged;
        public event EventHandler AvailableChanged;
        
        public event EventHandler<SessionRecordingErrorEventArgs> SessionStartError;
        public event EventHandler<SessionRecordingErrorEventArgs> SessionStopError;
        public event EventHandler<SessionErrorEventArgs> SessionError;

        /// <summary>
        /// Created once in the constructor and then mutated field by field, so CurrentSession
        /// always returns this same instance and holders of it see later changes.
        /// </summary>
        private Session currentSession;

        private bool isPrivate;
        private bool isRecording;

        /// <summary>
        /// Becomes true on the first status response or status event from a manager, and is cleared
        /// only by Disconnected.
        /// </summary>
        private bool available;
        private bool loaded = false;
        private bool started = false;
        /// <summary>
        /// Mirrors the StatusChangePending flag from status messages; SetCurrentSession compares
        /// against it to decide whether a pending-only change raises SessionChanged.
        /// </summary>
        private bool statusPending;
        /// <summary>
        /// Polls for a manager every 10 seconds; started by Registered and stopped as soon as any
        /// status response or status event arrives.
        /// </summary>
        private System.Timers.Timer getStatusTimer;

        /// <summary>
        /// Every state change takes this lock; C# locks are reentrant, so Disconnected and the Set
        /// helpers can be called from handlers that already hold it on the same thread.
        /// </summary>
        private object stateChangeLock = new object();
        private SystemConnection connection;
        /// <summary>
        /// Source address of the last status message, null until one arrives; used to recognise
        /// when the manager's client or device goes away.
        /// </summary>
        private EVTEVO.Protocol.Address sessionManagerAddress;
        private EVTEVO.Protocol.Session.MessageSwitch sessionSwitch;
        private EVTEVO.Protocol.Registration.MessageSwitch registrationSwitch;

        public EventManagerSessionControl(SystemConnection connection)
        {
            currentSession = new Session();            
            
            this.connection = connection;
            // Handlers are attached before the IsConnected check below, so replies to the status
            // request sent from the constructor are already routed to the switches.
            this.connection.MessageReceived += new EventHandler<EVTEVO.IO.GenericEventArgs<EVTEVO.Protocol.Message>>(connection_MessageReceived);
            this.connection.Registered += new EventHandler(connection_Registered);
            this.connection.Disconnected += new EventHandler<DisconnectedEventArgs>(connection_Disconnected);
            this.connection.DeviceAvailable += new EventHandler<DeviceEventArgs>(connection_DeviceAvailable);
            this.connection.DeviceUnavailable += new EventHandler<DeviceEventArgs>(connection_DeviceUnavailable);

            sessionSwitch = new EVTEVO.Protocol.Session.MessageSwitch();
            sessionSwitch.StatusEventReceived += new EventHandler<ProtocolMessageArgs<StatusMessage>>(sessionSwitch_StatusEventReceived);
            sessionSwitch.StatusResponseReceived += new EventHandler<ProtocolMessageArgs<StatusMessage>>(sessionSwitch_StatusResponseReceived);
            sessionSwitch.LoadSessionEventReceived += new EventHandler<ProtocolMessageArgs<LoadSessionMessage>>(sessionSwitch_LoadSessionEventReceived);
            sessionSwitch.StartSessionEventReceived += new EventHandler<ProtocolMessageArgs<StartSessionMessage>>(sessionSwitch_StartSessionEventReceived);
            sessionSwitch.StopSessionEventReceived += new EventHandler<ProtocolMessageArgs<StopSessionMessage>>(sessionSwitch_StopSessionEventReceived);
            sessionSwitch.SetPrivateModeEventReceived += new EventHandler<ProtocolMessageArgs<SetPrivateModeMessage>>(sessionSwitch_SetPrivateModeEventReceived);
            sessionSwitch.SessionStartErrorEventReceived += new EventHandler<ProtocolMessageArgs<SessionStartErrorMessage>>(sessionSwitch_SessionStartErrorEventReceived);
            sessionSwitch.SessionStopErrorEventReceived += new EventHandler<ProtocolMessageArgs<SessionStopErrorMessage>>(sessionSwitch_SessionStopErrorEventReceived);
            sessionSwitch.SessionGeneralErrorEventReceived += new EventHandler<ProtocolMessageArgs<SessionGeneralErrorMessage>>(sessionSwitch_SessionGeneralErrorEventReceived);
            
            registrationSwitch = new EVTEVO.Protocol.Registration.MessageSwitch();
            registrationSwitch.ClientConnectedEventReceived += new EventHandler<ProtocolMessageArgs<ClientConnectedMessage>>(registrationSwitch_ClientConnectedEventReceived);
            registrationSwitch.ClientDisconnectedEventReceived += new EventHandler<ProtocolMessageArgs<ClientDisconnectedMessage>>(registrationSwitch_ClientDisconnectedEventReceived);

            this.getStatusTimer = new System.Timers.Timer();
            this.getStatusTimer.Interval = 10000;
            this.getStatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);

            // When the connection is already up at construction, polling starts at once instead of
            // waiting for the Registered event.
            if (this.connection.IsConnected)
            {
                this.Registered();
            }
        }

        private void Registered()
        {
            this.RequestStatus();
            this.getStatusTimer.Start();
        }

        private void Disconnected()
        {
            lock (stateChangeLock)
            {
                // The guard makes repeated disconnect signals harmless: once unavailable, further
                // calls change nothing and AvailableChanged is raised only once.
                if (available)
                {
                    available = false;
                    sessionManagerAddress = null;
                    loaded = false;
                    FireAvailableChanged();
                    // Resetting through the Set helpers raises SessionChanged, PrivateChanged or
                    // RecordingChanged only for values that actually differed from the cleared
                    // state.
                    SetCurrentSession(Guid.Empty, "", "", Guid.Empty, false);
                    SetIsPrivate(false);
                    SetIsRecord(false);
                }
            }
        }

        private void RequestStatus()
        {
            StatusRequestMessage request = new StatusRequestMessage(Classes.Request);
            // Broadcast, because no manager address is known when a request is needed.
            request.Destination = Addresses.SystemBroadcast;
            connection.SendMessage(request);
        }

        void registrationSwitch_ClientDisconnectedEventReceived(object sender, ProtocolMessageArgs<ClientDisconnectedMessage> e)
        {
            lock (stateChangeLock)
            {
                // Addresses are compared part by part rather than by reference; system, device and
                // component must all match the stored manager address.
                if (sessionManagerAddress != null &&
                    sessionManagerAddress.System == e.Message.Client.System &&
                    sessionManagerAddress.Device == e.Message.Client.Device &&
                    sessionManagerAddress.Component == e.Message.Client.Component)
                {
                    Disconnected();
                }
            }
        }

        void registrationSwitch_ClientConnectedEventReceived(object sender, ProtocolMessageArgs<ClientConnectedMessage> e)
        {
            lock (stateChangeLock)
            {
                // New clients are only queried while no manager is tracked, so an available
                // manager is not re-requested each time another client connects.
                if (!available || sessionManagerAddress == null)
                {
                    if (e.Message.Client.ServicesProvided.Contains(Protocol.Services.Session))
                    {
                        RequestStatus();
                    }
                }
            }
        }

        void connection_DeviceUnavailable(object sender, DeviceEventArgs e)
        {
            lock (stateChangeLock)
            {
                // This match is on the device only, so losing the device that hosts the manager
                // resets state whatever component the manager ran as.
                if (sessionManagerAddress != null && e.Device.DeviceAddress == sessionManagerAddress.Device)
                {
                    Disconnected();
                }
            }
        }

        void connection_DeviceAvailable(object sender, DeviceEventArgs e)
        {
            lock (stateChangeLock)
            {
                if (!available || sessionManagerAddress == null)
                {
                    if (e.Device.ServicesProvided.Contains(Protocol.Services.Session))
                    {
                        RequestStatus();
                    }
                }
            }
        }

        void sessionSwitch_SetPrivateModeEventReceived(object sender, ProtocolMessageArgs<SetPrivateModeMessage> e)
        {
            // SetIsPrivate raises PrivateChanged only if the reported mode differs from the stored
            // one.
            SetIsPrivate(e.Message.Private);
        }

        void sessionSwitch_SessionStartErrorEventReceived(object sender, ProtocolMessageArgs<SessionStartErrorMessage> e)
        {
            FireSessionStartError(e.Message.RecordersFailedToStart);
        }

        void sessionSwitch_SessionStopErrorEventReceived(object sender, ProtocolMessageArgs<SessionStopErrorMessage> e)
        {
            FireSessionStopError(e.Message.RecordersFailedToStop);
        }

        void sessionSwitch_StopSessionEventReceived(object sender, ProtocolMessageArgs<StopSessionMessage> e)
        {
            lock (stateChangeLock)
            {
                // Clearing the session to empty values raises SessionChanged only if a session was
                // set; SessionEnded is raised in every case.
                loaded = false;
                SetCurrentSession(Guid.Empty, String.Empty, String.Empty, Guid.Empty, false);                
                FireSessionEnded();
            }
        }

        private void FireSessionStartError(IList<Protocol.Session.ErrorInfo> recordersFailedToStart)
        {
            // Only the device IDs are kept from each error entry; an empty input list yields event
            // args holding an empty list.
            List<Guid> failed = new List<Guid>();
            foreach (Protocol.Session.ErrorInfo error in recordersFailedToStart)
            {
                failed.Add(error.DeviceID);
            }

            this.FireEventHandler<SessionRecordingErrorEventArgs>(this.SessionStartError, new SessionRecordingErrorEventArgs(failed)); 
        }

        private void FireSessionStopError(IList<Protocol.Session.ErrorInfo> recordersFailedToStop)
        {
            List<Guid> failed = new List<Guid>();
            foreach (Protocol.Session.ErrorInfo error in recordersFailedToStop)
            {
                failed.Add(error.DeviceID);
            }
            this.FireEventHandler<SessionRecordingErrorEventArgs>(this.SessionStopError, new SessionRecordingErrorEventArgs(failed));
        }


        void sessionSwitch_SessionGeneralErrorEventReceived(object sender, ProtocolMessageArgs<SessionGeneralErrorMessage> e)
        {
            FireSessionError(e.Message.Error);
        }

        private void FireSessionError(Protocol.Session.ErrorInfo error)
        {
            // Copies the protocol error's code and text into the public event args.
            SessionErrorEventArgs args = new SessionErrorEventArgs()
                {
                    ErrorCode = error.ErrorCode,
                    Text = error.ErrorText
                };

            this.FireEventHandler<SessionErrorEventArgs>(this.SessionError, args);
        }	

        void sessionSwitch_StartSessionEventReceived(object sender, ProtocolMessageArgs<StartSessionMessage> e)
        {
            lock (stateChangeLock)
            {
                // Unlike a status event, this handler raises SessionStarted every time, even if
                // started was already true.
                started = true;
                FireSessionStarted();
            }
        }
        
        void sessionSwitch_LoadSessionEventReceived(object sender, ProtocolMessageArgs<LoadSessionMessage> e)
        {
            lock (stateChangeLock)
            {
                // SessionLoaded is raised on every load event, and the pending flag is passed as
                // false, so a pending status is cleared by a load.
                loaded = true;
                SetCurrentSession(e.Message.MasterDBID, e.Message.MasterIdentifier, e.Message.MasterTitle, e.Message.SessionDBID, false);
                FireSessionLoaded();
            }
        }

        void connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            Disconnected();
        }  
        
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (stateChangeLock)
            {
                // Requests are sent only while connected and no manager has answered; once a
                // manager is available, a tick does nothing.
                if (connection.IsConnected && (!available))
		        {
		            RequestStatus();
		        }
            }    
        }

        void connection_Registered(object sender, EventArgs e)
        {
            Registered();
        }

        void sessionSwitch_StatusResponseReceived(object sender, ProtocolMessageArgs<StatusMessage> e)
        {
            lock (stateChangeLock)
            {
                // Checking Enabled first skips calling Stop when the timer is already stopped.
                if (getStatusTimer != null && getStatusTimer.Enabled)
                {
                    getStatusTimer.Stop();
                }

                sessionManagerAddress = e.Message.Source;

                // On the first response, values are stored silently, then all four events are
                // raised unconditionally. For example, IsPrivate false over a stored false still
                // raises PrivateChanged, so subscribers get a full snapshot.
                if (!available)
                {
                    available = true;
                    SetCurrentSession(e.Message.CurrentMasterDBID, e.Message.CurrentMasterIdentifier, e.Message.CurrentMasterTitle, e.Message.CurrentSessionDBID, e.Message.StatusChangePending, false);
                    SetIsPrivate(e.Message.IsPrivate, false);
                    SetIsRecord(e.Message.IsRecording, false);
                    FireAvailableChanged();
                    FireSessionChanged();
                    FirePrivateChanged();
                    FireRecordingChanged();
                }
                else
                {
                    // Later responses raise events only for values that differ from the stored
                    // state.
                    SetCurrentSession(e.Message.CurrentMasterDBID, e.Message.CurrentMasterIdentifier, e.Message.CurrentMasterTitle, e.Message.CurrentSessionDBID, e.Message.StatusChangePending);
                    SetIsPrivate(e.Message.IsPrivate);
                    SetIsRecord(e.Message.IsRecording);
                }
            }
        }

        void sessionSwitch_StatusEventReceived(object sender, ProtocolMessageArgs<StatusMessage> e)
        {
            lock (stateChangeLock)
            {
                sessionManagerAddress = e.Message.Source;

                // A status event raises AvailableChanged on first contact, but unlike a first
                // response it raises session, private and recording events only when values
                // differ.
                if (!available)
                {
                    available = true;
                    FireAvailableChanged();
                }

                if (getStatusTimer != null && getStatusTimer.Enabled)
                {
                    getStatusTimer.Stop();
                }

                // The previous value is kept so SessionLoaded fires only on a false-to-true
                // transition; a true-to-false change raises no event here.
                bool previousLoaded = loaded;
                loaded = e.Message.SessionLoaded;
                started = e.Message.SessionStarted;

                SetCurrentSession(e.Message.CurrentMasterDBID, e.Message.CurrentMasterIdentifier, e.Message.CurrentMasterTitle, e.Message.CurrentSessionDBID, e.Message.StatusChangePending);

                if (!previousLoaded && loaded)
                {
                    FireSessionLoaded();
                }
                
                SetIsPrivate(e.Message.IsPrivate);
                SetIsRecord(e.Message.IsRecording);
            }
        }

        void connection_MessageReceived(object sender, EVTEVO.IO.GenericEventArgs<Message> e)
        {
            // Messages for any other service are ignored.
            if (e.Args.Service == Protocol.Services.Session)
            {
                sessionSwitch.HandleMessage(sender, e.Args);
            }
            else if (e.Args.Service == Protocol.Services.Registration)
            {
                registrationSwitch.HandleMessage(sender, e.Args);
            }
        }

        public void StartSession()
        {
            // Commands are broadcast and change no local state; Started, Loaded and the other
            // properties update only when the manager's events arrive.
            StartSessionMessage request = new StartSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;

            this.connection.SendMessage(request); 
        }

        public void EndSession()
        {
            StopSessionMessage request = new StopSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;

            this.connection.SendMessage(request); 
        }

        public void PauseSession()
        {
            PauseSessionMessage request = new PauseSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;

            this.connection.SendMessage(request);
        }

        public void ResumeSession()
        {
            ResumeSessionMessage request = new ResumeSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;

            this.connection.SendMessage(request);
        }

        public void SetPrivateMode(bool isPrivate)
        {
            SetPrivateModeMessage request = new SetPrivateModeMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;
            request.Private = isPrivate;

            this.connection.SendMessage(request);
        }

        /// <summary>
        /// Loads by session database ID; StartNow asks the manager to start the session as soon as
        /// it is loaded.
        /// </summary>
        public void LoadSession(Guid SessionId, bool start)
        {
            LoadSessionMessage request = new LoadSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;
            request.SessionDBID = SessionId;
            request.StartNow = start;

            this.connection.SendMessage(request);
        }

        /// <summary>
        /// Loads by master identifier and title instead of a session ID; StartNow has the same
        /// meaning as in the other overload.
        /// </summary>
        public void LoadSession(String masterIdentifier, String title, bool start)
        {
            LoadSessionMessage request = new LoadSessionMessage(Classes.Command);
            request.Destination = Addresses.SystemBroadcast;
            request.MasterIdentifier = masterIdentifier;
            request.MasterTitle = title;
            request.StartNow = start;

            this.connection.SendMessage(request);
        }
        
        public Session CurrentSession
        {
            get { return currentSession; }
        }

        public bool IsPrivate
        {
            get { return isPrivate; }
        }

        public bool IsRecording
        {
            get { return isRecording; }
        }

        public bool Available
        {
            get { return this.available; }
        }

        public bool Loaded
        {
            get { return this.loaded; }
        }

        public bool Started
        {
            get { return this.started; }
        }

        /// <summary>
        /// Setting this directly raises no event, but it changes what the next SetCurrentSession
        /// call compares against.
        /// </summary>
        public bool StatusPending
        {
            get { return statusPending; }
            set { statusPending = value; }
        }

        public void NewFile()
        {
            // Goes out as a recording-service command, broadcast like the session commands.
            EVTEVO.Protocol.Recording.NewFileMessage m = new EVTEVO.Protocol.Recording.NewFileMessage(EVTEVO.Protocol.Classes.Command);
            m.Destination = Addresses.SystemBroadcast;
            connection.SendMessage(m);
        }

        /// <summary>
        /// Convenience overload that always raises SessionChanged when something differs.
        /// </summary>
        private void SetCurrentSession(Guid masterID, string masterName, string masterTitle, Guid sessionID, bool pending)
        {
            SetCurrentSession(masterID, masterName, masterTitle, sessionID, pending, true);
        }

        /// <summary>
        /// The session identity is compared first. When it differs, the four fields and the pending
        /// flag are copied and SessionChanged fires. Otherwise a changed pending flag alone fires it.
        /// With fireEventIfChanged false the values are stored silently, so the caller can raise
        /// the events itself.
        /// </summary>
        private void SetCurrentSession(Guid masterID, string masterName, string masterTitle, Guid sessionID, bool pending, bool fireEventIfChanged)
        {
            lock (stateChangeLock)
            {
                if (IsSessionChanged(masterID, masterName, masterTitle, sessionID))
                {
                    this.currentSession.MasterID = masterID;
                    this.currentSession.MasterTitle = masterTitle;
                    this.currentSession.MasterName = masterName;
                    this.currentSession.SessionID = sessionID;
                    this.StatusPending = pending;
                    if (fireEventIfChanged)
                    {
                        FireSessionChanged();
                    }
                }
                else if (pending != this.StatusPending)
                {
                    this.StatusPending = pending;
                    if (fireEventIfChanged)
                    {
                        FireSessionChanged();
                    }
                }
            }
        }

        private bool IsSessionChanged(Guid masterID, string masterName, string masterTitle, Guid sessionID)
        {
            // String != in C# compares values, so equal text from a new message counts as
            // unchanged. For example, the same IDs and title with only a different pending flag
            // return false here and fall to the pending-only branch.
            if (currentSession.MasterID != masterID ||
                currentSession.MasterName != masterName ||
                currentSession.SessionID != sessionID ||
                currentSession.MasterTitle != masterTitle)
            {
                return true;
            }
            return false;
        }

        private void SetIsPrivate(bool isPrivate)
        {
            SetIsPrivate(isPrivate, true);
        }

        private void SetIsPrivate(bool isPrivate, bool fireEventIfChanged)
        {
            lock (stateChangeLock)
            {
                // No event is raised when the value is unchanged, so repeated status messages with
                // the same mode stay silent.
                if (this.isPrivate != isPrivate)
                {
                    this.isPrivate = isPrivate;
                    if (fireEventIfChanged)
                    {
                        FirePrivateChanged();
                    }
                }
            }
        }

        private void SetIsRecord(bool isRecording)
        {
            SetIsRecord(isRecording, true);
        }

        private void SetIsRecord(bool isRecording, bool fireEventIfChanged)
        {
            lock (stateChangeLock)
            {
                // Same pattern as SetIsPrivate: store and optionally raise RecordingChanged only
                // when the value differs.
                if (this.isRecording != isRecording)
                {
                    lock (stateChangeLock)
                    {
                        this.isRecording = isRecording;
                        if (fireEventIfChanged)
                        {
                            FireRecordingChanged();
                        }
                    }
                }
            }
        }

        protected void FireEventHandler(EventHandler eventToFire, EventArgs args)
        {
            if (eventToFire != null)
            {
                // When the connection provides a sync object that reports InvokeRequired, the
                // delegate is called through it with sender and args, so subscribers run on that
                // object's thread. Otherwise handlers run on the calling thread, which may be the
                // connection's thread or, for timer-driven requests, a thread-pool thread.
                if (this.connection.SyncObject != null && this.connection.SyncObject.InvokeRequired)
                {                    
                    this.connection.SyncObject.Invoke(eventToFire, new object[] { this, args });
                }
                else
                {
                    eventToFire(this, args);
                }
            }
        }

        /// <summary>
        /// Generic counterpart used for the error events; it marshals the same way as the
        /// non-generic version.
        /// </summary>
        protected void FireEventHandler<T>(EventHandler<T> eventToFire, T args) where T : EventArgs
        {
            if (eventToFire != null)
            {
                if (this.connection.SyncObject != null && this.connection.SyncObject.InvokeRequired)
                {                    
                    this.connection.SyncObject.Invoke(eventToFire, new object[] { this, args });
                }
                else
                {
                    eventToFire(this, args);
                }
            }
        }

        private void FireAvailableChanged()
        {
            FireEventHandler(this.AvailableChanged, EventArgs.Empty);    
        }

        private void FireSessionLoaded()
        {
            FireEventHandler(this.SessionLoaded, EventArgs.Empty);    
        }

        private void FireSessionEnded()
        {
            FireEventHandler(this.SessionEnded, EventArgs.Empty);    
        }

        private void FireSessionStarted()
        {
            FireEventHandler(this.SessionStarted, EventArgs.Empty);    
        }

        private void FireSessionChanged()
        {
            FireEventHandler(this.SessionChanged, EventArgs.Empty);
        }

        private void FireRecordingChanged()
        {
            FireEventHandler(this.RecordingChanged, EventArgs.Empty);    
        }

        private void FirePrivateChanged()
        {
            FireEventHandler(this.PrivateChanged, EventArgs.Empty);    
        }		
    }
    
    /// <summary>
    /// Carries device IDs of recorders that failed; the same RecordersFailedToStart property holds
    /// the list for both SessionStartError and SessionStopError.
    /// </summary>
    public class SessionRecordingErrorEventArgs : EventArgs
    {
        IList<Guid> recordersFailed;
        public SessionRecordingErrorEventArgs(IList<Guid> recordersFailed)
        {
            this.recordersFailed = recordersFailed;
        }

        public IList<Guid> RecordersFailedToStart
        {
            get { return recordersFailed; }
        }

    }

    /// <summary>
    /// Mutable holder for a protocol error's numeric code and text, filled by object initialiser
    /// before SessionError is raised.
    /// </summary>
    public class SessionErrorEventArgs : EventArgs
    {
        private int errorCode;

        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }

}
