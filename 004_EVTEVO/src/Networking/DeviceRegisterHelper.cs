/*
 * Runs one request-and-reply exchange with the event manager on port 6110 of a host fixed at
 * construction, to register that host with a location, another device or a database, or to
 * unregister a device. A starting call resets the two wait handles and success, stores its
 * arguments, hooks its own acceptance handler, starts a one-shot timer and connects. The Connected
 * handler sends a register request, the acceptance handler sends the specific command, and a
 * status message ends the exchange: raw type 3 or 5, or a database status routed through
 * ClientMessageSwitch. Whichever of the status or the timer comes first calls Cleanup, signals one
 * of two AutoResetEvents and raises a public event, so a caller can block in WaitAndGetResult or
 * subscribe. The stored arguments are shared between the starting call and handlers that run later
 * on network or timer threads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using EVTEVO.Networking;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;

namespace EVTEVO.Networking
{
    /// <summary>
    /// Drives one registration exchange over a BasicConnection: connect, send a register request,
    /// wait for acceptance, send the specific command, then report the status or a timeout. Each
    /// Register or UnRegister call restarts the exchange, and Cleanup then sets connection to null,
    /// so a later call on the same instance creates a new connection.
    /// </summary>
    public class DeviceRegisterHelper
    {
        /// <summary>
        /// Created by EnsureConnection and set back to null by Cleanup; each new connection gets
        /// its own Connected and MessageReceived subscriptions.
        /// </summary>
        BasicConnection connection;

        /// <summary>
        /// Source address put on every outgoing command; only the location acceptance handler fills
        /// it, so the other commands send whatever it holds at that moment.
        /// </summary>
        Address address;
        /// <summary>
        /// Created once and fed every message of each connection through HandleMessage; it raises
        /// the acceptance and database status events that drive the exchange.
        /// </summary>
        ClientMessageSwitch messageSwitch;
        /// <summary>
        /// Host whose port 6110 every exchange connects to.
        /// </summary>
        IPAddress ip;

        /// <summary>
        /// Arguments of the last starting call, kept in fields because the acceptance handlers that
        /// send them run later on another thread.
        /// </summary>
        Guid locationID;
        Guid deviceID;
        bool firstDevice;

        /// <summary>
        /// Connection details given to RegisterDeviceWithDatabase and copied into the database
        /// command once the register request is accepted.
        /// </summary>
        IPAddress databaseIP;
        ushort databasePort;
        string databaseName;
        string instance;
        string userName;
        string password;

        /// <summary>
        /// Address named inside the RegisterWithDevice command; the connection itself still goes to
        /// ip.
        /// </summary>
        IPAddress deviceToRegisterWith;

        /// <summary>
        /// Seconds before an exchange gives up; each start turns it into timer milliseconds, so 20
        /// gives 20000.
        /// </summary>
        int timeout = 20;
        /// <summary>
        /// One-shot timer of the current exchange, replaced at each start and disposed and nulled
        /// by Cleanup.
        /// </summary>
        System.Timers.Timer timeoutTimer;

        /// <summary>
        /// When set, events are posted through BeginInvoke onto the thread it owns instead of
        /// running on the network or timer thread.
        /// </summary>
        System.ComponentModel.ISynchronizeInvoke syncObject;

        /// <summary>
        /// Set by the timer; WaitAndGetResult treats it as failure.
        /// </summary>
        AutoResetEvent timeoutEvent;
        /// <summary>
        /// Set by a status handler after success has been written.
        /// </summary>
        AutoResetEvent responseEvent;

        /// <summary>
        /// Outcome of the last status message; reset to false at each start, so a timeout leaves it
        /// false.
        /// </summary>
        bool success;

        /// <summary>
        /// The database status subscription is made once here rather than per call, because
        /// messageSwitch outlives the connections; the first connection is created now but not
        /// opened.
        /// </summary>
        public DeviceRegisterHelper(IPAddress ip)
        {
            this.ip = ip;
            timeout = 20;
            timeoutEvent = new AutoResetEvent(false);
            responseEvent = new AutoResetEvent(false);

            messageSwitch = new ClientMessageSwitch();
            messageSwitch.Device.RegisterWithDatabaseStatusEventReceived += new EventHandler<ProtocolMessageArgs<RegisterWithDatabaseStatusMessage>>(Device_RegisterWithDatabaseStatusEventReceived);

            EnsureConnection();

            address = new Address();
        }

        /// <summary>
        /// Builds a connection only when none exists and hooks it so every received message goes
        /// both to the raw type check and to messageSwitch for routing.
        /// </summary>
        private void EnsureConnection()
        {
            if (connection != null)
                return;
            connection = new BasicConnection();
            connection.Connected += new EventHandler<EventArgs>(connection_Connected);
            connection.MessageReceived += new EventHandler<EVTEVO.IO.GenericEventArgs<Message>>(connection_MessageReceived);
            connection.MessageReceived += new EventHandler<EVTEVO.IO.GenericEventArgs<Message>>(messageSwitch.HandleMessage);
        }

        /// <summary>
        /// Stops the timer and drops the connection if an exchange is still open when the object is
        /// collected; after a finished exchange Cleanup finds both null and does nothing.
        /// </summary>
        ~DeviceRegisterHelper()
        {
            Cleanup();
        }

        /// <summary>
        /// Read at each start, so a change affects only the next exchange.
        /// </summary>
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public System.ComponentModel.ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }

        EventHandler<RegistrationStatusArgs> registrationStatusEvent;
        /// <summary>
        /// Raised with the status of a location, device or database registration.
        /// </summary>
        public event EventHandler<RegistrationStatusArgs> RegistrationStatusReceived
        {
            // Replaces the delegate without a lock: each pass combines against a snapshot and
            // stores the result with CompareExchange only if the field still holds that snapshot,
            // retrying when another thread changed it in between. The remove accessor and the
            // other three events use the same loop.
            add
            {
                EventHandler<RegistrationStatusArgs> h = registrationStatusEvent;
                EventHandler<RegistrationStatusArgs> c;
                do
                {
                    c = h;
                    EventHandler<RegistrationStatusArgs> h2 = (EventHandler<RegistrationStatusArgs>)Delegate.Combine(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref registrationStatusEvent, h2, c);
                } while (h != c);
            }
            remove
            {
                EventHandler<RegistrationStatusArgs> h = registrationStatusEvent;
                EventHandler<RegistrationStatusArgs> c;
                do
                {
                    c = h;
                    EventHandler<RegistrationStatusArgs> h2 = (EventHandler<RegistrationStatusArgs>)Delegate.Remove(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref registrationStatusEvent, h2, c);
                } while (h != c);
            }
        }
        EventHandler<RegistrationStatusArgs> unRegisteredStatusEvent;
        /// <summary>
        /// Raised with the status of an unregister command, which arrives as raw message type 5.
        /// </summary>
        public event EventHandler<RegistrationStatusArgs> UnRegisteredStatusReceived
        {
            add
            {
                EventHandler<RegistrationStatusArgs> h = unRegisteredStatusEvent;
                EventHandler<RegistrationStatusArgs> c;
                do
                {
                    c = h;
                    EventHandler<RegistrationStatusArgs> h2 = (EventHandler<RegistrationStatusArgs>)Delegate.Combine(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref unRegisteredStatusEvent, h2, c);
                } while (h != c);
            }
            remove
            {
                EventHandler<RegistrationStatusArgs> h = unRegisteredStatusEvent;
                EventHandler<RegistrationStatusArgs> c;
                do
                {
                    c = h;
                    EventHandler<RegistrationStatusArgs> h2 = (EventHandler<RegistrationStatusArgs>)Delegate.Remove(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref unRegisteredStatusEvent, h2, c);
                } while (h != c);
            }
        }

        EventHandler<ConnectedArgs> connectedEvent;
        /// <summary>
        /// Raised as soon as the host accepts the register request, before the specific command is
        /// sent; CurrentLocationID is empty on the unregister path.
        /// </summary>
        public event EventHandler<ConnectedArgs> Connected
        {
            add
            {
                EventHandler<ConnectedArgs> h = connectedEvent;
                EventHandler<ConnectedArgs> c;
                do
                {
                    c = h;
                    EventHandler<ConnectedArgs> h2 = (EventHandler<ConnectedArgs>)Delegate.Combine(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref connectedEvent, h2, c);
                } while (h != c);
            }
            remove
            {
                EventHandler<ConnectedArgs> h = connectedEvent;
                EventHandler<ConnectedArgs> c;
                do
                {
                    c = h;
                    EventHandler<ConnectedArgs> h2 = (EventHandler<ConnectedArgs>)Delegate.Remove(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref connectedEvent, h2, c);
                } while (h != c);
            }
        }
        EventHandler<EventArgs> timeoutElapsedEvent;
        /// <summary>
        /// Raised after a timed-out exchange has been cleaned up and WaitAndGetResult released.
        /// </summary>
        public event EventHandler<EventArgs> TimeoutElapsed
        {
            add
            {
                EventHandler<EventArgs> h = timeoutElapsedEvent;
                EventHandler<EventArgs> c;
                do
                {
                    c = h;
                    EventHandler<EventArgs> h2 = (EventHandler<EventArgs>)Delegate.Combine(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref timeoutElapsedEvent, h2, c);
                } while (h != c);
            }
            remove
            {
                EventHandler<EventArgs> h = timeoutElapsedEvent;
                EventHandler<EventArgs> c;
                do
                {
                    c = h;
                    EventHandler<EventArgs> h2 = (EventHandler<EventArgs>)Delegate.Remove(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref timeoutElapsedEvent, h2, c);
                } while (h != c);
            }
        }

        /// <summary>
        /// Order matters: the wait handles and success are reset before anything can signal, the
        /// acceptance handler is hooked before Connect so an early reply is not missed, and the
        /// timer starts before Connect so connect time counts against the timeout.
        /// </summary>
        public void RegisterWithLocation(Guid locationID, bool first)
        {
            timeoutEvent.Reset();
            responseEvent.Reset();
            success = false;

            this.locationID = locationID;
            firstDevice = first;
            EnsureConnection();

            // Removed again by Cleanup at the end of the exchange.
            messageSwitch.Registration.RegistrationAcceptedResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithLocation);

            timeoutTimer = new System.Timers.Timer();
            timeoutTimer.Interval = timeout * 1000;
            // AutoReset false makes the timer fire once; with timeout 20 it fires 20000 ms after
            // this start unless Cleanup disables it first.
            timeoutTimer.AutoReset = false;
            timeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(timeoutTimer_Elapsed);
            timeoutTimer.Start();
            connection.Connect(new IPEndPoint(ip, 6110));
        }

        /// <summary>
        /// The parameter ip shadows the field: it is only the address named in the command, while
        /// the connection goes to this.ip like every other exchange.
        /// </summary>
        public void RegisterWithDevice(IPAddress ip)
        {
            timeoutEvent.Reset();
            responseEvent.Reset();
            success = false;

            deviceToRegisterWith = ip;
            EnsureConnection();

            messageSwitch.Registration.RegistrationAcceptedResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithDevice);

            timeoutTimer = new System.Timers.Timer();
            timeoutTimer.Interval = timeout * 1000;
            timeoutTimer.AutoReset = false;
            timeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(timeoutTimer_Elapsed);
            timeoutTimer.Start();
            connection.Connect(new IPEndPoint(this.ip, 6110));
        }
        /// <summary>
        /// The database details are only stored here and sent after acceptance; the connection goes
        /// to the constructor's ip.
        /// </summary>
        public void RegisterDeviceWithDatabase(IPAddress databaseIP, ushort databasePort, string databaseName, string instance, string userName, string password)
        {
            timeoutEvent.Reset();
            responseEvent.Reset();
            success = false;

            this.databaseIP = databaseIP;
            this.databasePort = databasePort;
            this.databaseName = databaseName;
            this.instance = instance;
            this.userName = userName;
            this.password = password;
            EnsureConnection();

            messageSwitch.Registration.RegistrationAcceptedResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithDatabase);

            timeoutTimer = new System.Timers.Timer();
            timeoutTimer.Interval = timeout * 1000;
            timeoutTimer.AutoReset = false;
            timeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(timeoutTimer_Elapsed);
            timeoutTimer.Start();
            connection.Connect(new IPEndPoint(ip, 6110));
        }
        /// <summary>
        /// Unregistering runs the same connect and register handshake first; the device id is sent
        /// afterwards and the answer arrives as raw type 5.
        /// </summary>
        public void UnRegisterDevice(Guid deviceID)
        {
            timeoutEvent.Reset();
            responseEvent.Reset();
            success = false;

            this.deviceID = deviceID;
            EnsureConnection();

            messageSwitch.Registration.RegistrationAcceptedResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_UnregisterResponseReceived);

            timeoutTimer = new System.Timers.Timer();
            timeoutTimer.Interval = timeout * 1000;
            timeoutTimer.AutoReset = false;
            timeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(timeoutTimer_Elapsed);
            timeoutTimer.Start();
            connection.Connect(new IPEndPoint(ip, 6110));
        }

        /// <summary>
        /// Blocks with no limit until the timer or a status handler signals. WaitAny returns the
        /// lowest signalled index, so if both are set the timeout at index 0 wins and false is
        /// returned; the wait consumes the signal it returns on.
        /// </summary>
        public bool WaitAndGetResult()
        {
            int index = WaitHandle.WaitAny(new WaitHandle[] { timeoutEvent, responseEvent });

            if (index == 0) // timeout
                return false;
            else  // response
                return success;
        }

        /// <summary>
        /// Runs from the timer, the status handlers and the finalizer, possibly more than once per
        /// exchange; the null checks make later calls do nothing. All four acceptance handlers are
        /// removed because Cleanup does not know which call started the exchange.
        /// </summary>
        void Cleanup()
        {
            if (timeoutTimer != null)
            {
                timeoutTimer.Enabled = false;
                timeoutTimer.Elapsed -= new System.Timers.ElapsedEventHandler(timeoutTimer_Elapsed);
                timeoutTimer.Dispose();
                timeoutTimer = null;
            }
            if (connection != null)
            {
                connection.Disconnect();

                messageSwitch.Registration.RegistrationAcceptedResponseReceived -= new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithDevice);
                messageSwitch.Registration.RegistrationAcceptedResponseReceived -= new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithDatabase);
                messageSwitch.Registration.RegistrationAcceptedResponseReceived -= new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_RegisterWithLocation);
                messageSwitch.Registration.RegistrationAcceptedResponseReceived -= new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage>>(connection_Registered_UnregisterResponseReceived);

                // Nulling the field makes the next start build a fresh connection through
                // EnsureConnection.
                connection = null;
            }
        }

        /// <summary>
        /// evt is the field value read by the caller. With syncObject the handler is queued through
        /// BeginInvoke and this returns at once; without it the handler runs synchronously on the
        /// timer or network thread.
        /// </summary>
        void FireEvent<ArgsType>(EventHandler<ArgsType> evt, ArgsType args) where ArgsType : EventArgs
        {
            if (evt != null)
            {
                if (syncObject != null)
                    syncObject.BeginInvoke(evt, new object[] { this, args });
                else
                    evt(this, args);
            }
        }

        void timeoutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Cleanup comes first so the connection is closed before the waiter wakes; success
            // stays false from the start of the exchange.
            Cleanup();
            timeoutEvent.Set();
            FireEvent(timeoutElapsedEvent, EventArgs.Empty);
        }

        /// <summary>
        /// Runs once the connection is up and starts the handshake; the acceptance reply to this
        /// request triggers the handler hooked by the starting call. Service 3 requested here is
        /// the Service value that connection_MessageReceived checks.
        /// </summary>
        void connection_Connected(object sender, EventArgs e)
        {
            EVTEVO.Protocol.Registration.RegisterRequestMessage requestMessage = new EVTEVO.Protocol.Registration.RegisterRequestMessage(Classes.Request);
            requestMessage.Destination = Addresses.LocalEventManager;
            requestMessage.ServicesRequested.Add((byte)1);
            requestMessage.ServicesRequested.Add((byte)3);
            requestMessage.Label = "TheRegistrator";
            connection.SendMessage(requestMessage);
        }

        /// <summary>
        /// Service 3 type 3 carries a registration status and is reported through
        /// RegistrationStatusReceived, type 5 an unregister status through
        /// UnRegisteredStatusReceived; any other message is left to messageSwitch. In both branches
        /// success is written before responseEvent is set, so WaitAndGetResult reads the new value.
        /// </summary>
        void connection_MessageReceived(object sender, EVTEVO.IO.GenericEventArgs<Message> e)
        {
            if (e.Args.Service == 3)
            {
                if (e.Args.MessageType == 3)
                {
                    Cleanup();
                    RegistrationStatusMessage msg = new RegistrationStatusMessage(e.Args.GetMessageArray());
                    success = msg.Success;
                    responseEvent.Set();
                    FireEvent(registrationStatusEvent, new RegistrationStatusArgs(msg.Success));
                }
                else if (e.Args.MessageType == 5)
                {
                    Cleanup();
                    UnregisterDeviceStatusMessage msg = new UnregisterDeviceStatusMessage(e.Args.GetMessageArray());
                    success = msg.Success;
                    responseEvent.Set();
                    FireEvent(unRegisteredStatusEvent, new RegistrationStatusArgs(msg.Success));
                }
            }
        }

        /// <summary>
        /// The database status arrives through messageSwitch rather than the raw check and is
        /// reported on the same RegistrationStatusReceived event as the other registrations.
        /// </summary>
        void Device_RegisterWithDatabaseStatusEventReceived(object sender, ProtocolMessageArgs<RegisterWithDatabaseStatusMessage> e)
        {
            Cleanup();
            success = e.Message.Success;
            responseEvent.Set();
            FireEvent(registrationStatusEvent, new RegistrationStatusArgs(e.Message.Success));
        }

        /// <summary>
        /// Handler for RegisterWithLocation: takes the addresses the host assigned in the
        /// acceptance and uses them as Source of the command naming the location and whether this
        /// is the first device there.
        /// </summary>
        void connection_Registered_RegisterWithLocation(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage> e)
        {
            FireEvent(connectedEvent, new ConnectedArgs() { CurrentLocationID = e.Message.LocationID });

            // Only this path fills address; the device, database and unregister commands reuse
            // whatever it holds.
            address.System = e.Message.SystemAddress;
            address.Device = e.Message.DeviceAddress;
            address.Component = e.Message.ComponentAddress;

            RegisterWithLocationMessage rwlm = new RegisterWithLocationMessage(Classes.Command);
            rwlm.Source = address;
            rwlm.Destination = Addresses.LocalEventManager;
            rwlm.LocationID = locationID;
            rwlm.InitialDevice = firstDevice;
            connection.SendMessage(rwlm);
        }

        /// <summary>
        /// Handler for RegisterWithDevice; the command names deviceToRegisterWith on the fixed port
        /// 6111, while this exchange itself runs on 6110.
        /// </summary>
        void connection_Registered_RegisterWithDevice(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage> e)
        {
            FireEvent(connectedEvent, new ConnectedArgs() { CurrentLocationID = e.Message.LocationID });
            RegisterWithDeviceMessage msg = new RegisterWithDeviceMessage(Classes.Command);
            msg.Source = address;
            msg.Destination = Addresses.LocalEventManager;
            msg.IPAddress = deviceToRegisterWith.ToString();
            msg.Port = 6111;
            connection.SendMessage(msg);
        }

        /// <summary>
        /// Handler for RegisterDeviceWithDatabase; copies the stored details into the command.
        /// </summary>
        void connection_Registered_RegisterWithDatabase(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage> e)
        {
            FireEvent(connectedEvent, new ConnectedArgs() { CurrentLocationID = e.Message.LocationID });

            RegisterWithDatabaseMessage rwdm = new RegisterWithDatabaseMessage(Classes.Command);
            rwdm.Source = address;
            rwdm.Destination = Addresses.LocalEventManager;
            rwdm.IPAddress = databaseIP.ToString();
            // The cast keeps the 16 bits, so a port above 32767 is carried as a negative value,
            // 40000 as -25536.
            rwdm.IPPort = (short)databasePort;
            rwdm.DatabaseName = databaseName;
            rwdm.Instance = instance;
            rwdm.UserName = userName;
            rwdm.Password = password;
            connection.SendMessage(rwdm);
        }

        /// <summary>
        /// Handler for UnRegisterDevice; Connected is raised with an empty location id, and the
        /// command goes to the system broadcast address instead of the local event manager.
        /// </summary>
        void connection_Registered_UnregisterResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Registration.RegistrationAcceptedMessage> e)
        {
            FireEvent(connectedEvent, new ConnectedArgs());

            EVTEVO.Protocol.Device.UnregisterDeviceMessage udm = new EVTEVO.Protocol.Device.UnregisterDeviceMessage(Classes.Command);
            udm.Source = address;
            udm.Destination = Addresses.SystemBroadcast;
            udm.DeviceID = deviceID;
            connection.SendMessage(udm);
        }
    }

    /// <summary>
    /// Carries the success flag of a status message to RegistrationStatusReceived and
    /// UnRegisteredStatusReceived subscribers.
    /// </summary>
    public class RegistrationStatusArgs : EventArgs
    {
        public RegistrationStatusArgs(bool success)
        {
            Success = success;
        }

        public bool Success { get; set; }
    }
    /// <summary>
    /// Payload of Connected: the location id from the acceptance message, or Guid.Empty on the
    /// unregister path.
    /// </summary>
    public class ConnectedArgs : EventArgs
    {
        public Guid CurrentLocationID { get; set; }
    }
}
