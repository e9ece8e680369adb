/*
 * Keeps a client connection to one of a set of devices alive and re-establishes it when it drops.
 * ConnectToSystem stores the device list and location, tries each device's IP on port 6110, and if
 * none accepts, broadcasts an AnyAtLocation discovery request on UDP port 8200. Replies travel
 * from udp through udpMessageHandler to discoverySwitch, and an IAmHere reply from a matching
 * device triggers a connect on port 6110. A one-shot 10-second timer retries after failed attempts
 * and after non-forced disconnections. The reconnect paths (AttemptReconnect, the discovery reply
 * handler and the timer) each hold reconnectMutex, so only one of them connects at a time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Timers;
using EVTEVO.IO;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;
using EVTEVO.Protocol.Discovery;
using EVTEVO.Protocol.Recording;
using Timer = System.Timers.Timer;
using System.Linq;

namespace EVTEVO.Networking
{
    public class ClientSystemConnection : SystemConnection
    {

        #region Variables

        /// <summary>
        /// One-shot retry timer: AutoReset is false, so it fires once per arming and every path
        /// that wants another retry must set Enabled again.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Created lazily by InitializeUDP and only when allowUDPListening is true; stays null
        /// otherwise.
        /// </summary>
        private UdpEasyButton udp;
        private SystemMessageHandler udpMessageHandler;

        private EVTEVO.Protocol.Discovery.MessageSwitch discoverySwitch;
        /// <summary>
        /// Held by AttemptReconnect, the IAmHere handler and timer_Elapsed, so UDP replies and
        /// timer ticks cannot run overlapping connect attempts.
        /// </summary>
        private System.Threading.Mutex reconnectMutex;

        private bool monitorConnection = true;
        private bool allowConnectionToAnyDevice = true;
        private bool allowUDPListening = true;

        /// <summary>
        /// Set by ConnectToSystem; discovery broadcasts carry it, and IAmHere replies must match it
        /// to take the recorder branch.
        /// </summary>
        private Guid locationID;
        /// <summary>
        /// Filled in by OnDeviceList with the ID of the listed device whose address equals
        /// Address.Device.
        /// </summary>
        private Guid currentDeviceID = Guid.Empty;

        #endregion
        #region Ctor

        public ClientSystemConnection()
        {

            timer = new Timer();
            // 10000 ms, so retries are spaced 10 seconds apart.
            timer.Interval = 10000;
            timer.AutoReset = false;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

            udpMessageHandler = new SystemMessageHandler();
            udpMessageHandler.MessageReceived += new EventHandler<EVTEVO.IO.GenericEventArgs<EVTEVO.Protocol.Message>>(udpMessageHandler_MessageReceived);
            discoverySwitch = new EVTEVO.Protocol.Discovery.MessageSwitch();
            discoverySwitch.IAmHereResponseReceived += new EventHandler<ProtocolMessageArgs<IAmHereMessage>>(discoverySwith_IAmHereResponseReceived);
            reconnectMutex = new Mutex();
        }


        #endregion
        #region Destructor

        /// <summary>
        /// Finalizer stops the UDP listener if one was ever created.
        /// </summary>
        ~ClientSystemConnection()
        {
            if (udp != null)
            {
                udp.RemoveAllPortsFromListen();
            }
        }
        #endregion
        #region Properties
        public bool MonitorConnection
        {

            get
            {
                return monitorConnection;
            }
            set
            {
                monitorConnection = value;
            }
        }
        public bool AllowConnectionToAnyDevice
        {
            get
            {
                return allowConnectionToAnyDevice;
            }
            set
            {
                allowConnectionToAnyDevice = value;
            }
        }
        public bool AllowUDPListening
        {
            get
            {
                return allowUDPListening;
            }
            set
            {
                allowUDPListening = value;
            }
        }

        #endregion
        #region Methods


        /// <summary>
        /// Entry point: first tries the listed devices directly, then falls back to a UDP discovery
        /// broadcast whose replies are handled by discoverySwith_IAmHereResponseReceived.
        /// </summary>
        public void ConnectToSystem(Guid locationID,List<DeviceInfo> devicesToConnectTo )
        {
            // Builds a new list from the caller's items, so later additions or removals on the
            // caller's list do not change which devices are tried.
            this.devices = new List<DeviceInfo>();
            this.devices.AddRange(devicesToConnectTo);
            this.locationID = locationID;
            
            //First Try to connect for reconnect
            if (!AttemptReconnect())
            {
                if (allowUDPListening)
                {
                    this.InitializeUDP();
                    // Request-class discovery message scoped to this location; answering devices
                    // reply with IAmHere messages.
                    AnyAtLocationMessage discoveryMessage = new AnyAtLocationMessage(Classes.Request);
                    discoveryMessage.LocationID = this.locationID;
                    udp.BroadcastMessage(discoveryMessage.GetMessageArray(), 8200);
                }
            }
        }

        protected override void OnRegistered(EVTEVO.Protocol.Registration.RegistrationAcceptedMessage message)
        {

            base.OnRegistered(message);
        }

        protected override void BeforeConnect()
        {
            base.BeforeConnect();
            // Makes sure the UDP listener exists before a connect, so discovery replies can still
            // arrive if the connection later drops.
            InitializeUDP();
        }
        protected override void AfterConnect()
        {

            base.AfterConnect();

            // A connect that did not succeed arms the retry timer.
            if (!this.IsConnected)
            {
                timer.Enabled = true;
            }
        }


        protected override void AfterDisconnection(DisconnectedReason reason)
        {
            base.AfterDisconnection(reason);
            // Only a forced disconnection skips reconnecting; any other reason retries at once,
            // and AttemptReconnect arms the timer if that fails.
            if (reason != DisconnectedReason.Forced)
            {
                AttemptReconnect();
            }
        }

        protected override void OnDeviceList(DeviceListMessage message)
        {
            base.OnDeviceList(message);
            // Reset first so the ID stays Empty when no listed device matches; if several match,
            // the last one in the list wins.
            this.currentDeviceID = Guid.Empty;
            foreach (DeviceInfo di in this.devices)
            {
                if (Address.Device == di.DeviceAddress)
                {
                    this.currentDeviceID = di.ID;
                }
            }
        }

        #endregion
        #region Private Methods

        private void InitializeUDP()
        {
            // The null check makes repeat calls harmless: one listener, one event subscription,
            // one port.
            if (allowUDPListening && udp == null)
            {
                udp = new UdpEasyButton();
                udp.MessageReceived += new EventHandler<MessageReceivedEventArgs>(udp_MessageReceived);
                
                this.udp.AddPortToListen(8200);
            }
        }

        /// <summary>
        /// Returns true only when a Connect made in this call succeeded; it returns false without
        /// trying when monitoring is off or the connection is already up.
        /// </summary>
        private bool AttemptReconnect()
        {
            bool connected = false;
            try
            {
                reconnectMutex.WaitOne();
                // try to reconnect. if we fail, set to retry in 10s
                if (monitorConnection && !IsConnected)
                {
                    if (allowConnectionToAnyDevice)
                    {
                        lock (devices)
                        {
                            if (devices.Count > 0)
                            {
                                foreach (DeviceInfo d in devices)
                                {
                                    // Devices are tried in list order and the first one that
                                    // accepts on port 6110 ends the loop, so list order sets
                                    // priority.
                                    if (Connect(d.IP, 6110))
                                    {
                                        connected = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Arms the retry timer whenever still disconnected, including when the list is
                    // empty or allowConnectionToAnyDevice is false.
                    if (!IsConnected)
                    {
                        timer.Enabled = true;
                    }
                }
            }
            finally 
            { 
                reconnectMutex.ReleaseMutex();
            }
            return connected;
        }
        #endregion
        #region Event Handlers

        private void udp_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            udpMessageHandler.Append(e.Message, sender);
        }
        private void udpMessageHandler_MessageReceived(object sender, EVTEVO.IO.GenericEventArgs<EVTEVO.Protocol.Message> e)
        {
            // Only Discovery-service messages are passed on; every other service arriving over UDP
            // is dropped here.
            if (e.Args.Service == EVTEVO.Protocol.Services.Discovery)
            {
                this.discoverySwitch.HandleMessage(sender, e.Args);
            }
        }

        private void discoverySwith_IAmHereResponseReceived(object sender, ProtocolMessageArgs<IAmHereMessage> e)
        {
            try
            {
                reconnectMutex.WaitOne();
                // State is checked again under the mutex, because a timer tick may have connected
                // while this reply was queued.
                if (!IsConnected && monitorConnection && allowConnectionToAnyDevice)
                {
                    // A digital recorder at this location is accepted even if it is not in the
                    // device list; any other reply must carry the ID of a listed device.
                    if (e.Message.LocationID == this.locationID && e.Message.DeviceType == EVTEVO.Common.Guids.DeviceType.DigitalRecorder)
                    {
                        IPEndPoint ip = sender as IPEndPoint;
                        // The reply's endpoint is reused with its port rewritten to 6110, the port
                        // this class connects on; the sender object is changed in place.
                        ip.Port = 6110;
                        Connect(sender as IPEndPoint);
                    }
                    else
                    {
                        foreach (DeviceInfo device in this.devices)
                        {
                            if (device.ID == e.Message.ID)
                            {
                                IPEndPoint ip = sender as IPEndPoint;
                                if (ip != null)
                                {
                                    ip.Port = 6110;
                                    Connect(ip);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                reconnectMutex.ReleaseMutex();
            }
        }


        /// <summary>
        /// Retry tick: with no devices it falls back to the base EndPoint, with devices it tries
        /// each on port 6110, and with allowConnectionToAnyDevice false it uses EndPoint only.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool connected = false;
            try
            {
                reconnectMutex.WaitOne();
                if (!IsConnected && monitorConnection)
                {
                    if (allowConnectionToAnyDevice)
                    {
                        if (devices.Count == 0)
                        {
                            if (EndPoint != null)
                            {
                                connected = Connect(EndPoint);
                            }
                        }
                        else if (devices.Count > 0)
                        {
                            lock (devices)
                            {
                                foreach (DeviceInfo d in devices)
                                {
                                    if (Connect(d.IP, 6110))
                                    {
                                        connected = true;
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        connected = Connect(EndPoint);
                    }

                }
            }
            catch
            {
                // Any exception from a connect attempt counts as a failure, so the timer is
                // re-armed below.
                connected = false;
            }
            finally 
            { 
                reconnectMutex.ReleaseMutex();
            }
            // connected also stays false when no attempt was made (already connected or monitoring
            // off), so the timer is re-armed and this check repeats every 10 seconds.
            if (!connected)
            {
                timer.Enabled = true;
            }
        }
        #endregion
    }
}
