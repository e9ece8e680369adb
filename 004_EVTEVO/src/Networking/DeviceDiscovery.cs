/*
 * Finds devices by UDP broadcast and answers nothing itself, only reporting what it sees.
 * DiscoverDevices clears earlier results, broadcasts either an AnybodyOutThere request or an
 * AnyAtLocation request, and re-broadcasts every poll interval until the timeout timer fires.
 * While searching, IAmHere replies are stored by device ID, and for a location search the primary
 * device is remembered. On timeout both timers stop and TimeoutElapsed hands over the collected
 * results. Discovery requests sent by other hosts are raised as events, and every event goes
 * through FireEvent, which uses SyncObject when one is set. Nothing is received until Enabled is
 * set to true.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.ComponentModel ;
using System.Net ;
using EVTEVO.Protocol.Discovery;
using System.Diagnostics;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;

namespace EVTEVO.Networking
{
    public class DeviceDiscovery
    {
        #region Variables
        private Timer pollTimer;
        private Timer timeoutTimer ;

        /// <summary>
        /// Keyed by device ID, so a device that answers several polls keeps only its latest reply;
        /// Reset clears it at the start of each search.
        /// </summary>
        private Dictionary<Guid, DiscoveryResponse> discoveredDevices;
        /// <summary>
        /// The last IsPrimaryDevice reply seen during a location search; null when none answered or
        /// when all devices were searched.
        /// </summary>
        private DiscoveryResponse discoveredPrimary;

        private UdpEasyButton udp;
        private EVTEVO.Protocol.Discovery.MessageSwitch discoverySwitch;

        /// <summary>
        /// Guid.Empty means "all devices"; any other value limits collection to replies carrying
        /// this location ID.
        /// </summary>
        private Guid locationToDiscover = Guid.Empty;
        private ISynchronizeInvoke syncObject;
        /// <summary>
        /// Used both as the listen port and as the destination port for broadcasts and sends.
        /// </summary>
        private int ipPort = 8200;
        #endregion
        #region Ctor

        public DeviceDiscovery()
        { 
            discoveredDevices = new Dictionary<Guid,DiscoveryResponse>();

            timeoutTimer = new Timer();
            // Default search length is 60 seconds.
            timeoutTimer.Interval = 60 * 1000;
            timeoutTimer.Elapsed += new ElapsedEventHandler(timeoutTimer_Elapsed);
            timeoutTimer.Enabled = false;

            pollTimer = new Timer();
            // Default re-broadcast interval is 10 seconds.
            pollTimer.Interval = 10000;
            pollTimer.Elapsed += new ElapsedEventHandler(pollTimer_Elapsed);
            timeoutTimer.Enabled = false;

            discoverySwitch = new EVTEVO.Protocol.Discovery.MessageSwitch();
            discoverySwitch.IAmHereResponseReceived += new EventHandler<ProtocolMessageArgs<IAmHereMessage>>(discoverySwitch_IAmHereResponseReceived);
            discoverySwitch.AnyAtLocationRequestReceived += new EventHandler<ProtocolMessageArgs<AnyAtLocationMessage>>(discoverySwitch_AnyAtLocationRequestReceived);
            discoverySwitch.AnybodyOutThereRequestReceived += new EventHandler<ProtocolMessageArgs<AnybodyOutThereMessage>>(discoverySwitch_AnybodyOutThereRequestReceived);
          
            // The UDP helper is built here but listens only after Enabled is set to true.
            udp = new UdpEasyButton();
            udp.MessageReceived += new EventHandler<MessageReceivedEventArgs>(udp_MessageReceived);
         
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads whether ipPort is being listened on; setting false removes every listened port,
        /// not only ipPort.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return udp.IsListeningOnPort(this.ipPort);
            }
            set
            {
                if (value)
                {
                    udp.AddPortToListen(this.ipPort);
                }
                else
                {
                    udp.RemoveAllPortsFromListen();
                }
            }
        }
        /// <summary>
        /// True from DiscoverDevices until the timeout fires or CancelDiscovery runs, since it
        /// mirrors the timeout timer.
        /// </summary>
        public bool Searching
        {
            get
            {
                return this.timeoutTimer.Enabled;
            }
        }

        /// <summary>
        /// when a caller of the class is on the main thread all events
        /// should be marshalled back to the caller's thread.  if SyncObject is
        /// not set, events will be invoked asyncronously
        /// </summary>
        public ISynchronizeInvoke SyncObject
        {
            set
            {
                this.syncObject = value;
            }
            get
            {
                return this.syncObject;
            }
        }
        /// <summary>
        /// Expressed in seconds: setting 15 stores 15000 ms, and the getter truncates, so an
        /// interval of 1500 ms reads back as 1. System.Timers.Timer rejects an interval of zero or
        /// less.
        /// </summary>
        public int PollInterval
        {
            get
            {
                return (int)(this.pollTimer.Interval / 1000.0);
            }
            set
            {
                this.pollTimer.Interval = value * 1000;
            }
        }
        /// <summary>
        /// Seconds as well: setting 30 gives a 30000 ms search; zero or a negative value is
        /// rejected by the timer.
        /// </summary>
        public int Timeout
        {
            get
            {
               return (int)(this.timeoutTimer.Interval/1000.0);
                
            }
            set
            {
                this.timeoutTimer.Interval = value * 1000;
            }
        }
        /// <summary>
        /// Changing the port does not move an existing listener; later Enabled reads, broadcasts
        /// and sends use the new value.
        /// </summary>
        public int IPPort
        {
            get
            {
                return this.ipPort;
            }
            set
            {
                this.ipPort = value;
 
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// Discovery Response that ONLY yourself has requested
        /// </summary>
        public event EventHandler<DiscoveryReponseEventArgs> ResponseFromLocationReceieved;
        /// <summary>
        /// Discovery Response that anybody has requested
        /// </summary>
        public event EventHandler<DiscoveryReponseEventArgs> ResponseReceived;
        /// <summary>
        /// Timer for polling times has elapsed.
        /// </summary>
        public event EventHandler<TimeoutElapsedArgs> TimeoutElapsed;

        public event EventHandler<DiscoveryRequestEventArgs<AnybodyOutThereMessage>> DiscoveryRequestReceieved;

        public event EventHandler<DiscoveryRequestEventArgs<AnyAtLocationMessage>> DiscoveryAtLocationRequestReceieved;
        #endregion

        #region Methods
    
        /// <summary>
        /// Send a broadcast for all devices
        /// </summary>
        public void DiscoverDevices()
        { 
            Trace.TraceInformation(String.Format("Looking for all devices", locationToDiscover));
            // Clears earlier results and sets the search scope to all devices before the first
            // broadcast.
            Reset(Guid.Empty);
            // Timers start before the first broadcast so that early replies already count as
            // "searching".
            pollTimer.Start();
            timeoutTimer.Start();
            BroadcastDeviceRequest();
        }


        /// <summary>
        /// Send a broadcast for devices at a location
        /// </summary>
        /// <param name="location"></param>
        public void DiscoverDevices(Guid location)
        {
            Trace.TraceInformation(String.Format("Looking for devices at {0}", location));
            // Scopes collection to this location; replies from other locations are still raised
            // through ResponseReceived.
            Reset(location);
            pollTimer.Start();
            timeoutTimer.Start();
            BroadcastDevicesAtLocationRequest();
        }

        /// <summary>
        /// Stops polling without raising TimeoutElapsed; collected results remain until the next
        /// search resets them.
        /// </summary>
        public void CancelDiscovery()
        { 
            pollTimer.Stop();
            timeoutTimer.Stop();
        }

        /// <summary>
        /// Sends caller-built bytes to the current ipPort, with no discovery state changed.
        /// </summary>
        public void BroadcastMessage(byte[] message) 
        {
            this.udp.BroadcastMessage(message, this.ipPort);
        }

        public void SendMessage(byte[] message, IPAddress ipaddress)
        { 
            this.udp.SendMessage(message, ipaddress, this.ipPort);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called at the start of each search, so results never carry over between searches.
        /// </summary>
        private void Reset(Guid location)
        {
            this.discoveredPrimary = null;
            this.discoveredDevices.Clear();
            this.locationToDiscover = location;
        }

        /// <summary>
        /// Honers the SyncObject when firing events.  Allows users to
        /// associate their threads with the events.
        /// </summary>
        private void FireEvent<ArgsType>(EventHandler<ArgsType> evt, ArgsType args)
            where ArgsType : EventArgs
        {
            // With a sync object the handler is queued through BeginInvoke and this call does not
            // wait for it; without one the handler runs on the timer or UDP thread that raised it.
            if (evt != null)
                if (this.syncObject != null)
                    this.syncObject.BeginInvoke(evt, new object[] { this, args });
                else
                    evt(this, args);
        }

        private void BroadcastDevicesAtLocationRequest()
        {
            AnyAtLocationMessage discoveryMessage = new AnyAtLocationMessage(Classes.Request);
            discoveryMessage.LocationID = this.locationToDiscover;
            udp.BroadcastMessage(discoveryMessage.GetMessageArray(), this.ipPort);
        }

        private void BroadcastDeviceRequest()
        {
            // Switching the scope to Empty here means later poll ticks keep broadcasting the
            // all-devices request.
            this.locationToDiscover = Guid.Empty;
            AnybodyOutThereMessage discoveryMessage = new AnybodyOutThereMessage(Classes.Request);
            udp.BroadcastMessage(discoveryMessage.GetMessageArray(), this.ipPort);
        }
        #endregion

        #region Event Handlers

        void udp_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                // Raw bytes are parsed into a Message here; a parse or handling error is traced
                // and only that datagram is lost.
                Message message = new Message(e.Message);
                discoverySwitch.HandleMessage(sender, message);
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error handling UDP message : " + ex.Message);
            }
        }

        void discoverySwitch_AnybodyOutThereRequestReceived(object sender, ProtocolMessageArgs<AnybodyOutThereMessage> e)
        {
            // Endpoint in the args is null if the sender was not an IPEndPoint.
            FireEvent(DiscoveryRequestReceieved, new DiscoveryRequestEventArgs<AnybodyOutThereMessage>(e.Message, sender as IPEndPoint)); 
        }

        void discoverySwitch_AnyAtLocationRequestReceived(object sender, ProtocolMessageArgs<AnyAtLocationMessage> e)
        {
            FireEvent(DiscoveryAtLocationRequestReceieved, new DiscoveryRequestEventArgs<AnyAtLocationMessage>(e.Message, sender as IPEndPoint));
        }

        /// <summary>
        /// Collects replies only while searching: a location search keeps matching replies and
        /// raises ResponseFromLocationReceieved, while an all-devices search keeps every reply
        /// without that event. ResponseReceived fires for every reply, searching or not.
        /// </summary>
        void discoverySwitch_IAmHereResponseReceived(object sender, ProtocolMessageArgs<IAmHereMessage> e)
        {
            IPEndPoint endPoint = sender as IPEndPoint;
            if (Searching)
            {
 
                if (this.locationToDiscover != Guid.Empty)
                {
                    if (this.locationToDiscover == e.Message.LocationID)
                    { 
                        this.discoveredDevices[e.Message.ID] = new DiscoveryResponse(e.Message, endPoint.Address);
                        if (e.Message.IsPrimaryDevice)
                        {
                            this.discoveredPrimary = this.discoveredDevices[e.Message.ID];
                        }
                        // The event gets a fresh DiscoveryResponse, separate from the object
                        // stored in the dictionary.
                        FireEvent(ResponseFromLocationReceieved, new DiscoveryReponseEventArgs(new DiscoveryResponse(e.Message, endPoint.Address)));
                    }
                }
                else
                {
                    this.discoveredDevices[e.Message.ID] = new DiscoveryResponse(e.Message, endPoint.Address);
                }
            }   
            FireEvent(ResponseReceived, new DiscoveryReponseEventArgs(new DiscoveryResponse(e.Message, endPoint.Address)));
        }

        private void pollTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Checks both timers because a tick can still arrive after CancelDiscovery or a
            // timeout has stopped them.
            if (this.pollTimer.Enabled && this.timeoutTimer.Enabled)
            {
                if (this.locationToDiscover != Guid.Empty)
                {
                    BroadcastDevicesAtLocationRequest();
                }
                else
                {
                    BroadcastDeviceRequest();
                }
            }        
        }

        private void timeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Both timers stop before the event is raised, so Searching already reads false in
            // TimeoutElapsed handlers.
            this.pollTimer.Stop();
            this.timeoutTimer.Stop();
            // Passes the live dictionary, not a copy; the next DiscoverDevices call clears the
            // same instance the handler received.
            FireEvent(TimeoutElapsed, new TimeoutElapsedArgs(this.discoveredDevices, this.discoveredPrimary));
        }
        #endregion
    }


    /// <summary>
    /// Result of one search: replies keyed by device ID plus the primary reply, which is null
    /// unless a location search heard from a primary device.
    /// </summary>
    public class TimeoutElapsedArgs : EventArgs
    {
        private IDictionary<Guid, DiscoveryResponse> responses;
        private DiscoveryResponse primaryResponse;

        public TimeoutElapsedArgs(IDictionary<Guid, DiscoveryResponse> responses, DiscoveryResponse primaryResponse)
        {
            this.responses = responses;
            this.primaryResponse = primaryResponse;

        }
        public IDictionary<Guid, DiscoveryResponse> Responses
        {
            get
            {
                return this.responses;
            }
            set
            {
                this.responses = value;
            }
        }
        public DiscoveryResponse Primary
        {
            get
            {
                return this.primaryResponse;
            }
            set
            {
                this.primaryResponse = value;
            }
        }
    }

    /// <summary>
    /// Carries a discovery request received from another host together with the endpoint it came
    /// from.
    /// </summary>
    public class DiscoveryRequestEventArgs<T> : EventArgs
    where T : Message
    {
        private T message; 
        private IPEndPoint endpoint ;
        public DiscoveryRequestEventArgs(T message, IPEndPoint endpoint)
        { 
            this.message = message;
            this.endpoint = endpoint;
        }

        public T Message
        {
            get
            {
                return this.message;
            }
        }

        public IPEndPoint Endpoint
        {
            get
            {
                return this.endpoint;
            }
        }
    }
    /// <summary>
    /// Pairs one IAmHere reply with the IP address it was received from.
    /// </summary>
    public class DiscoveryResponse 
    {
        private IAmHereMessage message;
        private IPAddress ipaddress ;
        

        public DiscoveryResponse(IAmHereMessage message, IPAddress ipaddress)
        {
            this.ipaddress = ipaddress;
            this.message = message;
        }
        public IAmHereMessage Message 
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }
        public IPAddress Ipaddress
        {
            get
            {
                return this.ipaddress;
            }
            set
            {
                this.ipaddress = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single DiscoveryResponse for the ResponseReceived and ResponseFromLocationReceieved
    /// events.
    /// </summary>
    public class DiscoveryReponseEventArgs : EventArgs
    {
        private DiscoveryResponse response;
        public DiscoveryReponseEventArgs(DiscoveryResponse response)
        {
            this.response = response;
        }

        public DiscoveryResponse Response
        {
            get
            {
                return this.response;
            }
        }
    }
}
