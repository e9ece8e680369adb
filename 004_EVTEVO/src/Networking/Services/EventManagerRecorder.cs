/*
 * Controls one recording device over a SystemConnection. It picks the device by ID, either the one
 * passed in or the connected device if that device offers the Recording service, then builds its
 * address and asks it for status. Every message from the connection is put on a MessageQueue. The
 * queue's MessageAvailable handler sends each message, by service, to one of three message
 * switches. Their handlers keep a cached recorder status and level data and raise the recorder's
 * events. Events go to the connection's SyncObject or WpfSyncObject when one is set. A 10-second
 * timer keeps asking for status until the first status message arrives.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.IO;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;
using EVTEVO.Protocol.Registration;
using EVTEVO.Protocol.Recording;
using EVTEVO.Protocol.RecordingLevels;
using EVTEVO.Recording;

namespace EVTEVO.Networking.Services
{
    /// <summary>
    /// Implements IDigitalRecorder on top of the network protocol. Online needs both a received
    /// status and an available device, so the device being listed is not enough.
    /// </summary>
    public class EventManagerRecorder : IDigitalRecorder
    {
        #region Members

        /// <summary>
        /// Holds the connection that lists devices and sends commands. Its four events are
        /// subscribed in InitializeConnection and removed again in Close.
        /// </summary>
        private SystemConnection connection;
        /// <summary>
        /// Messages from connection_MessageReceived are put on this queue and handled later, from
        /// its MessageAvailable event, instead of inside the connection's handler.
        /// </summary>
        private MessageQueue messageQueue;

        /// <summary>
        /// Each of these three switches gets the messages for one service from
        /// messageQueue_MessageAvailable and raises a typed event for each message kind.
        /// </summary>
        private EVTEVO.Protocol.Recording.MessageSwitch recordingSwitch;
        private EVTEVO.Protocol.Registration.MessageSwitch registrationSwitch;
        private EVTEVO.Protocol.RecordingLevels.MessageSwitch recordingLevelsSwitch;
        private bool subscribesToRecordingLevel = false;

        /// <summary>
        /// Stays null until FindDevice finds a match and becomes null again in
        /// connection_DeviceUnavailable. While it is null, the error, warning, file, level and
        /// registration handlers ignore every message.
        /// </summary>
        private Address deviceAddress;
        /// <summary>
        /// Starts as a placeholder with Available false. FindDevice replaces it with the
        /// connection's own DeviceInfo object, and connection_DeviceUnavailable replaces it with
        /// the unavailable device.
        /// </summary>
        private DeviceInfo deviceInformation;
        /// <summary>
        /// Null means no status has arrived since the device was found or since it was lost.
        /// Online, RecordStatus and the bit-rate and size properties all depend on it.
        /// </summary>
        private EVTEVO.Protocol.Recording.RecorderStatus recorderStatus;
        private EVTEVO.Protocol.RecordingLevels.RecordingLevelData recordingLevelData;

        /// <summary>
        /// Guid.Empty means no device has been chosen yet. InitializeDeviceToControl fills it in
        /// only while it is still empty.
        /// </summary>
        private Guid deviceIDToControl = Guid.Empty;

        /// <summary>
        /// Polls for status while no status is known. FindDevice enables it and
        /// connection_DeviceUnavailable disables it.
        /// </summary>
        private System.Timers.Timer statusTimer;

        #endregion

        #region Constructors

        /// <summary>
        /// Adopts the connected device as the target. InitializeConnection must run first because
        /// FindDevice uses the timer and placeholder DeviceInfo that it creates.
        /// </summary>
        public EventManagerRecorder(SystemConnection connection)
        {
            InitializeConnection(connection);
            InitializeDeviceToControl();
            FindDevice();
        }

        /// <summary>
        /// Uses a caller-chosen device ID instead of the connected device.
        /// </summary>
        public EventManagerRecorder(SystemConnection connection, Guid deviceToControl)
        {
            InitializeConnection(connection);
            deviceIDToControl = deviceToControl;
            // Writes the ID into the placeholder DeviceInfo created just above. This lets
            // connection_DeviceListUpdated match it by ID before the device is found.
            deviceInformation.ID = deviceToControl;
            FindDevice();
        }

        #endregion

        #region Initializers

        /// <summary>
        /// Wires the switches, the connection, the timer and the queue. Both constructors call it
        /// first, before anything else reads these fields.
        /// </summary>
        private void InitializeConnection(SystemConnection connection)
        {
            recordingSwitch = new EVTEVO.Protocol.Recording.MessageSwitch();
            recordingSwitch.RecordStatusEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.RecordStatusMessage>>(recordingSwitch_RecordStatusEventReceived);
            // Pushed status events and replies to RecordStatusRequestMessage go to the same
            // handler, so a polled status and an unsolicited one update state the same way.
            recordingSwitch.RecordStatusResponseReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.RecordStatusMessage>>(recordingSwitch_RecordStatusEventReceived);
            recordingSwitch.ErrorEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.ErrorMessage>>(recordingSwitch_ErrorEventReceived);
            recordingSwitch.WarningEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.WarningMessage>>(recordingSwitch_WarningEventReceived);
            recordingSwitch.FileStartedEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.FileStartedMessage>>(recordingSwitch_FileStartedEventReceived);
            recordingSwitch.FileCompletedEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.FileCompletedMessage>>(recordingSwitch_FileCompletedEventReceived);
            registrationSwitch = new EVTEVO.Protocol.Registration.MessageSwitch();
            registrationSwitch.ClientConnectedEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Registration.ClientConnectedMessage>>(registrationSwitch_ClientConnectedEventReceived);
            registrationSwitch.ClientDisconnectedEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Registration.ClientDisconnectedMessage>>(registrationSwitch_ClientDisconnectedEventReceived);
            recordingLevelsSwitch = new EVTEVO.Protocol.RecordingLevels.MessageSwitch();
            recordingLevelsSwitch.RecorderLevelsEventReceived += new EventHandler<EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.RecordingLevels.RecorderLevelsMessage>>(recordingLevelsSwitch_RecorderLevelsEventReceived);

            this.connection = connection;
            this.connection.DeviceAvailable += new EventHandler<DeviceEventArgs>(connection_DeviceAvailable);
            this.connection.DeviceUnavailable += new EventHandler<DeviceEventArgs>(connection_DeviceUnavailable);
            this.connection.DeviceListUpdated += new EventHandler(connection_DeviceListUpdated);
            this.connection.MessageReceived += new EventHandler<GenericEventArgs<Message>>(connection_MessageReceived);

            statusTimer = new System.Timers.Timer();
            // Interval of 10000 ms, that is one poll every 10 seconds. The timer stays off until
            // FindDevice finds the device.
            statusTimer.Interval = 10000;
            statusTimer.Enabled = false;
            statusTimer.Elapsed += new ElapsedEventHandler(statusTimer_Elapsed);

            deviceInformation = new DeviceInfo();
            // The device starts as not available, so RequestStatus sends nothing and Online is
            // false until FindDevice swaps in the real DeviceInfo.
            deviceInformation.Available = false;

            messageQueue = new MessageQueue();
            messageQueue.MessageAvailable += new EventHandler<GenericEventArgs<Message>>(messageQueue_MessageAvailable);
            // Dispatch of queued messages begins here, after every switch handler has been
            // attached.
            messageQueue.Start();
        }

        /// <summary>
        /// The finalizer stops the queue. Close only unsubscribes from the connection and leaves
        /// the queue running.
        /// </summary>
        ~EventManagerRecorder()
        {
            if (messageQueue != null)
                messageQueue.Stop();
        }

        #endregion

        #region IDevice Members

        public DeviceInfo Device
        {
            get { return deviceInformation; }
        }

        public EVTEVO.Protocol.Recording.RecorderStatus Status
        {
            get { return recorderStatus; }
        }

        public EVTEVO.Protocol.RecordingLevels.RecordingLevelData RecordingLevel
        {
            get
            {
                return recordingLevelData;
            }
        }

        public bool SubscribesToRecordingLevel
        {
            get { return subscribesToRecordingLevel; }
            set { subscribesToRecordingLevel = value; }
        }

        #endregion

        #region Online Members

        public bool Online
        {
            get
            {
                // Example: after a ClientDisconnected message clears recorderStatus, this returns
                // false even though deviceInformation.Available has not changed.
                return recorderStatus != null
                    && deviceInformation.Available;
            }
        }

        /// <summary>
        /// Raised when the first status arrives while none was known, and when the device becomes
        /// unavailable or its client disconnects.
        /// </summary>
        public event EventHandler OnlineChanged;

        #endregion

        #region Status Members

        /// <summary>
        /// Raised for every status message from the controlled device, and again when that device
        /// is lost.
        /// </summary>
        public event EventHandler StatusChanged;

        #endregion

        public delegate void RecorderLevelUpdatedEventHandler(object sender, RecorderLevelUpdateEventArgs args);
        /// <summary>
        /// Raised once for each levels message from the controlled device's address, after
        /// RecordingLevel has been updated.
        /// </summary>
        public event RecorderLevelUpdatedEventHandler RecorderLevelUpdated;

        #region FireEventHandler

        /// <summary>
        /// Adopts the connected device's ID only when no ID is set, the connection is up and that
        /// device provides the Recording service. Running it on every DeviceAvailable lets a
        /// recorder created before the connection was up pick its device later.
        /// </summary>
        private void InitializeDeviceToControl()
        {
            if (connection.IsConnected
                && deviceIDToControl == Guid.Empty
                && connection.ConnectedDevice != null 
                && connection.ConnectedDevice.ServicesProvided.Contains(EVTEVO.Protocol.Services.Recording))
            {
                deviceIDToControl = connection.ConnectedDevice.ID;
            }
        }

        /// <summary>
        /// Hands an event to the connection's SyncObject when one is set. Otherwise it uses the WPF
        /// dispatcher, and only when neither is set does it call the handlers directly on the
        /// current thread. SyncObject wins when both are set. With no subscribers it does nothing.
        /// </summary>
        protected void FireEventHandler(EventHandler eventToFire, EventArgs args)
        {
            if (eventToFire == null)
                return;

            // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(eventToFire, new object[] { this, args });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                // Dispatcher.Invoke is synchronous, so this call returns only after the handlers
                // have run on the dispatcher thread.
                connection.WpfSyncObject.Dispatcher.Invoke(eventToFire, new object[] { this, args });
                return;
            }

            eventToFire(this, args);
        }

        /// <summary>
        /// Same dispatch order as the non-generic overload, for events whose arguments carry data.
        /// </summary>
        protected void FireEventHandler<T>(EventHandler<T> eventToFire, T args) where T : EventArgs
        {
            if (eventToFire == null)
                return;

            // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(eventToFire, new object[] { this, args });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                connection.WpfSyncObject.Dispatcher.Invoke(eventToFire, new object[] { this, args });
                return;
            }

            eventToFire(this, args);
        }

        /// <summary>
        /// Builds the RecordEventArgs from RecordStatus at the moment of firing. When
        /// recorderStatus has just been cleared, listeners are told the recorder is stopped.
        /// </summary>
        private void FireRecordStatusChanged()
        {
            if (RecordStatusChanged == null)
                return;

            // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(RecordStatusChanged, new object[] { this, new RecordEventArgs(RecordStatus) });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                connection.WpfSyncObject.Dispatcher.Invoke(RecordStatusChanged, new object[] { this, new RecordEventArgs(RecordStatus) });
                return;
            }

            RecordStatusChanged(this, new RecordEventArgs(RecordStatus));
        }

        /// <summary>
        /// Uses the same dispatch order as FireEventHandler. It needs its own method because
        /// ErrorOccurred has its own delegate type instead of EventHandler.
        /// </summary>
        private void FireErrorOccurred(RecorderErrorArgs args)
        {
            if (ErrorOccurred == null)
                return;

                // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(ErrorOccurred, new object[] { this, args });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                connection.WpfSyncObject.Dispatcher.Invoke(ErrorOccurred, new object[] { this, args });
                return;
            }

            ErrorOccurred(this, args);
        }

        /// <summary>
        /// Same dispatch order, written out for the WarningOccurred delegate type.
        /// </summary>
        private void FireWarningOccurred(RecorderWarningArgs args)
        {
            if (WarningOccurred == null)
                return;

            // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(WarningOccurred, new object[] { this, args });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                connection.WpfSyncObject.Dispatcher.Invoke(WarningOccurred, new object[] { this, args });
                return;
            }

            WarningOccurred(this, args);
        }

        /// <summary>
        /// Same dispatch order, written out for the RecorderLevelUpdatedEventHandler delegate type.
        /// </summary>
        private void FireRecordingLevelUpdate(RecorderLevelUpdateEventArgs args)
        {
            if (RecorderLevelUpdated == null)
                return;

            // check what thread we are on
            if (connection.SyncObject != null)
            {
                connection.SyncObject.Invoke(RecorderLevelUpdated, new object[] { this, args });
                return;
            }

            if (connection.WpfSyncObject != null)
            {
                connection.WpfSyncObject.Dispatcher.Invoke(RecorderLevelUpdated, new object[] { this, args });
                return;
            }

            RecorderLevelUpdated(this, args);
        }

        private void FireStatusChanged()
        {
            FireEventHandler(StatusChanged, EventArgs.Empty);
        }

        private void FireOnlineChanged()
        {
            FireEventHandler(OnlineChanged, EventArgs.Empty);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Scans the connection's devices for the target ID with the Recording service. On a match
        /// it builds the address from the connection's system, the device's address and all
        /// components. It then stores the DeviceInfo, asks for status and starts polling. With no
        /// match nothing changes.
        /// </summary>
        private void FindDevice()
        {
            foreach (DeviceInfo device in connection.Devices)
            {
                if (device.ID == deviceIDToControl
                    && device.ServicesProvided.Contains(EVTEVO.Protocol.Services.Recording))
                {
                    deviceAddress = new Address();
                    deviceAddress.System = connection.Address.System;
                    deviceAddress.Device = device.DeviceAddress;
                    deviceAddress.Component = Components.All;
                    deviceInformation = device;
                    // If the device is not yet marked available this sends nothing, and the timer
                    // enabled next keeps retrying.
                    RequestStatus();
                    statusTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Sends a status request to the device address. It does nothing when the connection is
        /// down or the device is not available. The reply arrives later through
        /// recordingSwitch_RecordStatusEventReceived.
        /// </summary>
        public void RequestStatus()
        {
            if (connection.IsConnected
                && deviceInformation.Available)
            {
                RecordStatusRequestMessage message = new RecordStatusRequestMessage(Classes.Request);
                message.Destination = deviceAddress;
                connection.SendMessage(message);
            }
        }

        #endregion
        
        #region Helper Functions

        /// <summary>
        /// Builds file event arguments from the recording data. The session ID comes from the
        /// attribute named SessionId, and the IP comes from the listed device with the given
        /// address.
        /// </summary>
        private FileEventArgs CreateFileEventArgs(int deviceAddress, RecordingData data)
        {
            string sessionId = "";
            var sessionString = from attr in data.RecordingAttributes
                                where attr.Name == "SessionId"
                                select attr.Value;
            // SingleOrDefault gives null when no SessionId attribute exists and throws when there
            // is more than one.
            sessionId = sessionString.SingleOrDefault();

            string ipAddress = "";
            var deviceString = from device in connection.Devices
                               where device.DeviceAddress == deviceAddress
                               select device.IP;
            // Null when no listed device has this address. string.Format then leaves the host part
            // empty.
            ipAddress = deviceString.SingleOrDefault();

            string deviceFilePath = "";

            if (!string.IsNullOrEmpty(sessionId))
                deviceFilePath = string.Format(@"sftp://{0}/.EVTEVO/Sessions/{1}/{2}", ipAddress, sessionId, data.FilePath);

            // create file event args
            FileEventArgs args = new FileEventArgs(deviceFilePath, data.Duration);
            foreach (RecordingAttribute attribute in data.RecordingAttributes)
            {
                args.Attributes.Add(attribute.Name, attribute.Value);
            }
            return args;
        }
        #endregion

        #region IRecord Members

        /// <summary>
        /// Starts a new file for the device.
        /// </summary>
        public void NewFile()
        {
            // Unlike Start and Stop, this sends only while Online.
            if (this.Online)
            {
                NewFileMessage message = new NewFileMessage(Classes.Command);
                message.Destination = deviceAddress;
                connection.SendMessage(message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread because the timer has no SynchronizingObject. It asks for
        /// status again each tick until a status exists, and the first tick after that turns the
        /// timer off.
        /// </summary>
        private void statusTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (recorderStatus == null)
            {
                RequestStatus();
            }
            else
            {
                statusTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Matches by the device database ID in the status, not by address. So it keeps working
        /// even while deviceAddress is null.
        /// </summary>
        private void recordingSwitch_RecordStatusEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<RecordStatusMessage> e)
        {
            if (e.Message.Status.DeviceDBID == deviceIDToControl)
            {
                if (recorderStatus != null)
                {
                    // Example: if Recording changes from false to true, RecordStatusChanged fires
                    // and then StatusChanged. If Recording is unchanged, only StatusChanged fires.
                    if (recorderStatus.Recording != e.Message.Status.Recording)
                    {
                        // The new status is stored before firing so that RecordStatus already
                        // reports the new state to listeners.
                        recorderStatus = e.Message.Status;
                        FireRecordStatusChanged();
                    }
                    else
                    {
                        recorderStatus = e.Message.Status;
                    }
                }
                else
                {
                    // This is the first status since none was known, so Online turns true here and
                    // OnlineChanged is raised.
                    recorderStatus = e.Message.Status;
                    FireOnlineChanged();
                }
                FireStatusChanged();
            }
        }

        /// <summary>
        /// Occurs when an error has occurred.
        /// </summary>
        private void recordingSwitch_ErrorEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<ErrorMessage> e)
        {
            // Accepts messages whose source system and device match the target. The component part
            // of the address is ignored.
            if (deviceAddress != null
                && e.Message.Source.System == deviceAddress.System
                && e.Message.Source.Device == deviceAddress.Device)
            {
                // The code is narrowed to a byte before the enum cast. In the default unchecked
                // context a code of 257 becomes 1.
                RecorderError error = (RecorderError)(byte)e.Message.ErrorCode;
                FireErrorOccurred(new RecorderErrorArgs(error, e.Message.ErrorText));
            }
        }

        /// <summary>
        /// Occurs when a warning has occurred.
        /// </summary>
        private void recordingSwitch_WarningEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<WarningMessage> e)
        {
            if (deviceAddress != null
                && e.Message.Source.System == deviceAddress.System
                && e.Message.Source.Device == deviceAddress.Device)
            {
                RecorderWarning warning = (RecorderWarning)(byte)e.Message.WarningCode;
                FireWarningOccurred(new RecorderWarningArgs(warning, e.Message.WarningDescription));
            }
        }

        /// <summary>
        /// Occurs when a file has completed recording
        /// </summary>
        private void recordingSwitch_FileCompletedEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.FileCompletedMessage> e)
        {
            if (deviceAddress != null
                && e.Message.Source.System == deviceAddress.System
                && e.Message.Source.Device == deviceAddress.Device)
            {
                // The event arguments are built from the message's source device address, which
                // matches deviceAddress.Device after the check above.
                FireEventHandler(FileCompleted, CreateFileEventArgs(e.Message.Source.Device, e.Message.RecordingData));
            }
        }

        /// <summary>
        /// Occurs when a file is started.
        /// </summary>
        private void recordingSwitch_FileStartedEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Recording.FileStartedMessage> e)
        {
            if (deviceAddress != null
                && e.Message.Source.System == deviceAddress.System
                && e.Message.Source.Device == deviceAddress.Device)
            {
                // Same as FileCompleted: the device address picks which listed device's IP goes
                // into the sftp path.
                FireEventHandler(FileStarted, CreateFileEventArgs(e.Message.Source.Device, e.Message.RecordingData));
            }
        }

        void recordingLevelsSwitch_RecorderLevelsEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.RecordingLevels.RecorderLevelsMessage> e)
        {
            // Unlike the other handlers, this compares only the device part of the source address,
            // not the system.
            if (deviceAddress != null
                && e.Message.Source.Device == deviceAddress.Device)
            {
                recordingLevelData = e.Message.Levels;
                FireRecordingLevelUpdate(new RecorderLevelUpdateEventArgs(e.Message.Levels));
            }
        }

        /// <summary>
        /// Occurs when a file recording has started.
        /// </summary>
        public event EventHandler<FileEventArgs> FileStarted;

        /// <summary>
        /// Occurs when a file recording has finished.
        /// </summary>
        public event EventHandler<FileEventArgs> FileCompleted;

        public string FileName
        {
            get
            {
                // Returns the device-side file path from the latest status. It gives an empty
                // string while the device is unavailable or no status is known.
                if (deviceInformation.Available && recorderStatus != null)
                    return recorderStatus.FilePath;
                else
                    return "";
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string FileExtension
        {
            get { throw new NotSupportedException(); }
        }

        public DateTime StartingTimecode
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int AudioBitRate
        {
            get
            {
                // Gives 0 until a status has arrived.
                if (recorderStatus != null)
                    return recorderStatus.AudioBitRate;
                else
                    return 0;
            }
        }

        public int VideoBitRate
        {
            get
            {
                if (recorderStatus != null)
                    return recorderStatus.VideoBitRate;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Removes the four connection handlers. Delegate removal matches by target and method, so
        /// fresh delegates work here. Messages already on the queue can still be dispatched
        /// afterwards.
        /// </summary>
        public void Close()
        {
            connection.DeviceAvailable -= new EventHandler<DeviceEventArgs>(connection_DeviceAvailable);
            connection.DeviceUnavailable -= new EventHandler<DeviceEventArgs>(connection_DeviceUnavailable);
            connection.DeviceListUpdated -= new EventHandler(connection_DeviceListUpdated);
            connection.MessageReceived -= new EventHandler<GenericEventArgs<Message>>(connection_MessageReceived);
        }

        public event RecordEventHandler RecordStatusChanged;

        public event RecorderErrorHandler ErrorOccurred;

        public event RecorderWarningHandler WarningOccurred;

        /// <summary>
        /// Sends the start command with the given attributes, whether or not the recorder is
        /// Online. It returns true once the message is handed to the connection, not when recording
        /// actually begins.
        /// </summary>
        public bool Start(IList<RecordingAttribute> attributes)
        {
            StartRecordWithAttributesMessage cmd = new StartRecordWithAttributesMessage(Classes.Command);
            cmd.Destination = deviceAddress;
            foreach (RecordingAttribute attr in attributes)
            {
                cmd.Attributes.Add(attr);
            }
            this.connection.SendMessage(cmd);
            return true;
        }

        public bool Start()
        {
            // Delegates to the overload with an empty attribute list.
            Start(new List<RecordingAttribute>());
            return true;
        }

        public bool Stop()
        {
            // Like Start, this sends without checking Online and returns true right away.
            StopRecordMessage cmd = new StopRecordMessage(Classes.Command);
            cmd.Destination = deviceAddress;
            this.connection.SendMessage(cmd);
            return true;
        }

        public EVTEVO.Recording.RecorderStatus RecordStatus
        {
            get
            {
                // Maps the Recording flag to recording or stopped. An unknown status is reported
                // as stopped.
                if (recorderStatus != null)
                {
                    if (recorderStatus.Recording)
                        return Recording.RecorderStatus.recording;
                    else
                        return Recording.RecorderStatus.stopped;
                }
                else
                    return Recording.RecorderStatus.stopped;
            }
        }

        public long RecordTime
        {
            get
            {
                return 0;
            }
        }

        public int VideoHeight
        {
            get
            {
                // Height and width come from the latest status, or 0 when none exists.
                if (recorderStatus != null)
                    return recorderStatus.Height;
                else
                    return 0;
            }
        }

        public int VideoWidth
        {
            get
            {
                if (recorderStatus != null)
                    return recorderStatus.Width;
                else
                    return 0;
            }
        }

        #endregion

        #region System Events

        private void messageQueue_MessageAvailable(object sender, GenericEventArgs<Message> e)
        {
            // Sends each message to the switch for its service. Messages for any other service are
            // dropped.
            switch (e.Args.Service)
            {
                case EVTEVO.Protocol.Services.Recording:
                    recordingSwitch.HandleMessage(sender, e.Args);
                    break;
                case EVTEVO.Protocol.Services.Registration:
                    registrationSwitch.HandleMessage(sender, e.Args);
                    break;
                case EVTEVO.Protocol.Services.RecordingLevels:
                    recordingLevelsSwitch.HandleMessage(sender, e.Args);
                    break;
            }
        }

        private void connection_MessageReceived(object sender, GenericEventArgs<Message> e)
        {
            // If the sender is not a SystemConnection, the as-cast passes null to the queue.
            messageQueue.Enqueue(sender as SystemConnection, e.Args);
        }

        private void connection_DeviceAvailable(object sender, DeviceEventArgs e)
        {
            // Runs first so that a device appearing after the connection comes up can become the
            // target before the ID check below.
            InitializeDeviceToControl();

            if (e.Device.ID == deviceIDToControl)
            {
                // Re-resolves the address and restarts polling for the device that has just
                // appeared.
                FindDevice();
            }
        }

        private void connection_DeviceUnavailable(object sender, DeviceEventArgs e)
        {
            // Only the controlled recorder counts. Other devices going away leave the state
            // untouched.
            if (e.Device.ID == deviceIDToControl
                && e.Device.ServicesProvided.Contains(EVTEVO.Protocol.Services.Recording))
            {
                // Clearing the address makes every address-filtered handler ignore messages until
                // FindDevice runs again.
                deviceAddress = null;
                deviceInformation = e.Device;
                recorderStatus = null;
                statusTimer.Enabled = false;
                // Online is now false and RecordStatus reports stopped, so all three events fire
                // in this order.
                FireOnlineChanged();
                FireRecordStatusChanged();
                FireStatusChanged();
            }
        }

        /// <summary>
        /// Copies only the IP of the matching listed device into the stored DeviceInfo. Other
        /// fields are left as they are.
        /// </summary>
        private void connection_DeviceListUpdated(object sender, EventArgs e)
        {
            if (deviceInformation != null)
            {
                foreach (DeviceInfo info in connection.Devices)
                {
                    if (deviceInformation.ID == info.ID)
                    {
                        deviceInformation.IP = info.IP;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the recording client going away while the device itself stays listed. It clears
        /// only the status and keeps deviceAddress, so a later ClientConnected message can bring
        /// the recorder back.
        /// </summary>
        void registrationSwitch_ClientDisconnectedEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Registration.ClientDisconnectedMessage> e)
        {
            if (deviceAddress != null
                && this.Online
                && e.Message.Client.ServicesProvided.Contains(EVTEVO.Protocol.Services.Recording)
                && e.Message.Client.System == deviceAddress.System
                && e.Message.Client.Device == deviceAddress.Device)
            {
                recorderStatus = null;
                FireOnlineChanged();
                FireRecordStatusChanged();
                FireStatusChanged();
            }
        }

        /// <summary>
        /// When the recording client at the target address returns while offline, this sends one
        /// status request. The reply makes Online true and raises OnlineChanged through the status
        /// handler; the poll timer is not restarted here.
        /// </summary>
        void registrationSwitch_ClientConnectedEventReceived(object sender, EVTEVO.Protocol.ProtocolMessageArgs<EVTEVO.Protocol.Registration.ClientConnectedMessage> e)
        {
            if (deviceAddress != null
                && !this.Online
                && e.Message.Client.ServicesProvided.Contains(EVTEVO.Protocol.Services.Recording)
                && e.Message.Client.System == deviceAddress.System
                && e.Message.Client.Device == deviceAddress.Device)
            {
                RequestStatus();
            }
        }

        #endregion
    }
}
