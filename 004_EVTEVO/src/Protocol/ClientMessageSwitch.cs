using System;
using System.Threading;

using EVTEVO.IO;

namespace EVTEVO.Protocol {
    /// <summary>
    /// This class should be used by all switches that are communicating with a server.
    /// Within the constructor of this class add all of the MessageInterfaceSwitch classes
    /// you will be using.
    /// </summary>
    public class ClientMessageSwitch : MessageSwitchBase {
        private Session.MessageSwitch           sessionSwitch;
        private Registration.MessageSwitch      registrationSwitch;
        private Recording.MessageSwitch         recordingSwitch;
        private Mixer.MessageSwitch             mixerSwitch;
        private Logging.MessageSwitch           loggingSwitch;
        private Database.MessageSwitch          databaseSwitch;
        private Time.MessageSwitch              timeSwitch;
        private Device.MessageSwitch            deviceSwitch;
        private Discovery.MessageSwitch         discoverySwitch;
        private Remote.MessageSwitch            remoteSwitch;

        public event EventHandler<ProtocolMessageArgs<Message>> MessageContainsNoData;

        /// <summary>
        /// Each service switch is created once here and kept for the life of this switch, so
        /// handlers attached through the properties below stay attached.
        /// </summary>
        public ClientMessageSwitch() : base() {
            sessionSwitch       = new Session.MessageSwitch();
            registrationSwitch  = new Registration.MessageSwitch();
            recordingSwitch     = new Recording.MessageSwitch();
            mixerSwitch         = new Mixer.MessageSwitch();
            loggingSwitch       = new Logging.MessageSwitch();
            databaseSwitch      = new Database.MessageSwitch();
            timeSwitch          = new Time.MessageSwitch();
            discoverySwitch     = new Discovery.MessageSwitch();
            deviceSwitch        = new Device.MessageSwitch();
            remoteSwitch        = new Remote.MessageSwitch();
        }

        /// <summary>
        /// Exposes only the client event interface of the session switch, so callers can subscribe
        /// without calling its HandleMessage directly.
        /// </summary>
        public Session.ISessionClientEvents Session {
            get { return sessionSwitch; }
        }

        public Recording.IRecordingClientEvents Recording {
            get { return recordingSwitch; }
        }

        public Registration.IRegistrationClientEvents Registration {
            get { return registrationSwitch; }
        }

        public Mixer.IMixerClientEvents Mixer {
            get { return mixerSwitch; }
        }

        public Logging.ILoggingClientEvents Logging {
            get { return loggingSwitch; }
        }

        public Database.IDatabaseClientEvents Database {
            get { return databaseSwitch; }
        }

        public Time.ITimeClientEvents Time {
            get { return timeSwitch; }
        }

        public Device.IDeviceClientEvents Device {
            get { return deviceSwitch; }
        }

        public Discovery.IDiscoveryClientEvents Discovery {
            get { return discoverySwitch; }
        }

        public Remote.IRemoteClientEvents Remote {
            get { return remoteSwitch; }
        }

        /// <summary>
        /// This function is automatically called by an IConnection if it has new data.
        /// It will decode the packet and send it down the proper IO Switcher.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void HandleMessage(object sender, GenericEventArgs<Message> args) {
            HandleMessage(args.Args, sender);
        }

        /// <summary>
        /// One mutex shared by both HandleMessage overloads, so only one message is dispatched at a
        /// time across all connections.
        /// </summary>
        Mutex mutex = new Mutex();

        /// <summary>
        /// This function is automatically called by an IConnection if it has new data.
        /// It will decode the packet and send it down the proper IO Switcher.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="sender"></param>
        public void HandleMessage(Message msg, object sender) {
            // The mutex is held while the service switch runs its handlers, so a slow handler
            // blocks every other incoming message until it returns.
            mutex.WaitOne(); // Make sure two threads dont try and process packets at the same time.
            try {
            // Messages whose service byte matches no case fall through without being handled or
            // reported.
            switch (msg.Service) {
                case Services.Registration:
                    // SyncObject is copied into the service switch on every message, so a change
                    // to it on this switch takes effect at the next dispatch.
                    registrationSwitch.SyncObject = SyncObject;
                    registrationSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Recording:
                    recordingSwitch.SyncObject = SyncObject;
                    recordingSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Session:
                    sessionSwitch.SyncObject = SyncObject;
                    sessionSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Mixer:
                    mixerSwitch.SyncObject = SyncObject;
                    mixerSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Logging:
                    loggingSwitch.SyncObject = SyncObject;
                    loggingSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Database:
                    databaseSwitch.SyncObject = SyncObject;
                    databaseSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Time:
                    timeSwitch.SyncObject = SyncObject;
                    timeSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Device:
                    deviceSwitch.SyncObject = SyncObject;
                    deviceSwitch.HandleMessage(sender, msg);
                    break;
                case Services.Discovery:
                    discoverySwitch.SyncObject = SyncObject;
                    discoverySwitch.HandleMessage(sender, msg);
                    break;
                case Services.Remote:
                    remoteSwitch.SyncObject = SyncObject;
                    remoteSwitch.HandleMessage(sender, msg);
                    break;
                // Service values 2 and 6 are accepted and dropped without reaching any service
                // switch.
                case 2:
                case 6:
                    break;
            }
            } finally {
                // Released in finally so an exception thrown by a handler does not leave the mutex
                // held and stall later messages.
                mutex.ReleaseMutex();
            }
        }
    }
}
