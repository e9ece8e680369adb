#region using

using System;
using System.Linq;
using System.Collections.Generic;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Registration;
using EVTEVO.Protocol.Device;

#endregion

namespace EVTEVO.Networking
{
    /// <summary>
    /// Provides simple templated functionality for core SYSTEM messages. It 
    /// also provides the building blocks for maintaining an image of the 
    /// local controllers.
    /// </summary>
    public class SystemConnection : BasicConnection
    {
        #region fields

        /// <summary>
        /// A cache of devices who have already been seen. This is also used to 
        /// create a diff during device lists.
        /// </summary>
        protected List<DeviceInfo> devices;
        /// <summary>
        /// Stays null until a device list contains an entry whose DeviceAddress equals
        /// Address.Device.
        /// </summary>
        private DeviceInfo connectedDevice;
        private EVTEVO.Protocol.Registration.MessageSwitch registrationSwitch;
        private EVTEVO.Protocol.Device.MessageSwitch deviceSwitch;
        private bool isRegistered;
        /// <summary>
        /// A list of services the connection needs
        /// </summary>
        private HashSet<byte> services;
        private HashSet<byte> servicesProvided;
        /// <summary>
        /// Stays Guid.Empty until the first device list names a primary. PrimaryChanged fires only
        /// when the ID differs.
        /// </summary>
        protected Guid primaryDeviceID = Guid.Empty;
        private Guid locationID = Guid.Empty;
        private Address address = new Address();

        #endregion

        /// <summary>
        /// Indicates the environment is multi-device, and so the address of 
        /// the connected device is required.
        /// </summary>
        public Address Address
        {
            get
            {
                return this.address;
            }
            set
            {
                // The value is cloned, so later changes to the caller's object do not alter the
                // address stamped on messages. A null value throws here.
                this.address = (Address)value.Clone();
            }
        }

        /// <summary>
        /// The string label to be used when registering on the network
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Returns whether the connection will use its assigned Address when sending messages
        /// </summary>
        public bool SetSourceAddress { get; set; }

        /// <summary>
        /// Gets or sets the services that this client currently subscribes to
        /// </summary>
        public HashSet<byte> ServicesSubscribed
        {
            get { return services; }
            // Replacing the set takes effect at the next connect. A null set makes the foreach in
            // AfterConnect throw.
            set { services = value; }
        }

        /// <summary>
        /// Returns a HashSet of services that this connection provides
        /// </summary>
        public HashSet<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        /// <summary>
        /// The device the connection is currently connected to.
        /// </summary>
        public DeviceInfo ConnectedDevice
        {
            get
            {
                return connectedDevice;
            }
        }

        /// <summary>
        /// A table of devices, which will be updated as the device list 
        /// changes.
        /// </summary>
        public IList<DeviceInfo> Devices
        {
            get
            {
                return devices;
            }
        }

        /// <summary>
        /// The device ID of the current server.
        /// </summary>
        public Guid PrimaryDeviceID
        {
            get
            {
                return primaryDeviceID;
            }
        }

        /// <summary>
        /// The UUID of the location this system is in
        /// </summary>
        public Guid LocationID
        {
            get
            {
                return locationID;
            }
        }

        /// <summary>
        /// Indicates whether the connection has completed registration. Many 
        /// other actions are invalid until registration has completed.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                return isRegistered;
            }
        }
        
        /// <summary>
        /// Fires when a device list message is revieved.
        /// </summary>
        public event EventHandler DeviceListUpdated;

        /// <summary>
        /// Fires when a device becomes available during a device list event.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceAvailable;

        /// <summary>
        /// Raised when a device ofline during a device list.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceUnavailable;

        public event EventHandler PrimaryChanged;

        /// <summary>
        /// Indicates that the connection has completed registration with the 
        /// network
        /// </summary>
        public event EventHandler Registered;

        /// <summary>
        /// Indicates that the connection will be sending a register message shortly
        /// </summary>
        public event EventHandler BeforeRegistration;

        #region constructor

        public SystemConnection()
        {
            this.devices = new List<DeviceInfo>();
            this.SetSourceAddress = true;
            this.services = new HashSet<byte>();
            this.services.Add((byte)EVTEVO.Protocol.Services.Registration);
            this.services.Add((byte)EVTEVO.Protocol.Services.Device);
            this.servicesProvided = new HashSet<byte>();
            
            this.registrationSwitch = new EVTEVO.Protocol.Registration.MessageSwitch();
            registrationSwitch.RegistrationAcceptedResponseReceived += new EventHandler<ProtocolMessageArgs<RegistrationAcceptedMessage>>(registrationSwitch_RegistrationAcceptedResponseReceived);

            this.deviceSwitch = new EVTEVO.Protocol.Device.MessageSwitch();
            deviceSwitch.DeviceListEventReceived += new EventHandler<ProtocolMessageArgs<DeviceListMessage>>(deviceSwitch_DeviceListEventReceived);
            deviceSwitch.DeviceListResponseReceived += new EventHandler<ProtocolMessageArgs<DeviceListMessage>>(deviceSwitch_DeviceListResponseReceived);

            Label = "";
        }

        #endregion

        #region protected methods

        protected override void AfterConnect()
        {
            // Nothing is sent if the connection was lost before this runs.
            if (IsConnected)
            {
                // This fires before services, provided services and Label are read, so handlers
                // can still change what is sent in the register request.
                FireEventHandler(BeforeRegistration, EventArgs.Empty);
                RegisterRequestMessage rrm = new RegisterRequestMessage(Classes.Request);

                foreach (byte id in this.services)
                {
                    rrm.ServicesRequested.Add(id);
                }

                foreach (byte id in this.servicesProvided)
                {
                    rrm.ServicesProvided.Add(id);
                }

                rrm.Label = this.Label;

                this.SendMessage(rrm);
            }
        }

        protected override void AfterDisconnection(DisconnectedReason reason)
        {
            // Cached devices stay in the list and are only marked unavailable. A device that
            // reappears in the next list therefore matches the first query and is reported
            // available again.
            isRegistered = false;

            foreach (DeviceInfo d in devices)
            {
                d.Available = false;
                FireEventHandler(DeviceUnavailable, new DeviceEventArgs(d));
            }

            FireEventHandler(DeviceListUpdated, EventArgs.Empty);
        }

        /// <summary>
        /// Called when the connection is registered. This method may be 
        /// overriden and should call base to request the device list 
        /// following connection.
        /// </summary>
        /// <param name="message">The message recieved.</param>
        protected virtual void OnRegistered(RegistrationAcceptedMessage message)
        {
            System.Diagnostics.Trace.TraceInformation("Registration Accepted");
            isRegistered = true;

            // These writes go through the getter into the connection's own Address instance, not
            // into any object once passed to the setter.
            Address.System = message.SystemAddress;
            Address.Device = message.DeviceAddress;
            Address.Component = message.ComponentAddress;
            this.locationID = message.LocationID;

            // A non-zero part turns stamping on. An all-zero reply leaves SetSourceAddress as it
            // was.
            if(message.SystemAddress != 0 ||
                message.DeviceAddress != 0 ||
                message.ComponentAddress != 0)
            {
                SetSourceAddress = true;
            }

            if (Registered != null)
            {
                FireEventHandler(Registered, EventArgs.Empty);
            }

            // The device list is only requested once registration is accepted. An override that
            // skips base never receives a list response.
            DeviceListRequestMessage devm = new DeviceListRequestMessage(EVTEVO.Protocol.Classes.Request);
            devm.Destination = Addresses.LocalEventManager;

            SendMessage(devm);
        }

        private void OnDeviceListRecieved(DeviceListMessage message)
        {
            //generate a diff of the chache
            lock (this.devices)
            {
                List<DeviceInfo> available = new List<DeviceInfo>();
                List<DeviceInfo> offline = new List<DeviceInfo>();
                IEnumerable<DeviceInfo> online = from d1 in this.devices
                                                 from d2 in message.Devices
                                                 where d1.ID == d2.ID && !d1.Available && d2.Available
                                                 select d2;

                
                
                // The diff queries are deferred, so each AddRange here materializes one before the
                // cache is cleared further down. If they were left lazy, they would be evaluated
                // against the new list and report nothing.
                available.AddRange(online);

                IEnumerable<DeviceInfo> newoffline = from d1 in this.devices
                                                     from d2 in message.Devices
                                                     where d1.ID == d2.ID && d1.Available && !d2.Available
                                                     select d2;
                offline.AddRange(newoffline);

                IEnumerable<DeviceInfo> newly = from d1 in this.devices
                                                from d2 in message.Devices
                                                where d1.ID == d2.ID
                                                select d1;
                // Every cached device whose ID is absent from the message is reported offline,
                // whatever its previous Available flag. The newly query selects the cached
                // instances themselves, so Except matches them even by reference.
                offline.AddRange(this.devices.Except(newly));

                IEnumerable<DeviceInfo> newonline = from d1 in message.Devices
                                                    from d2 in this.devices
                                                    where d1.ID == d2.ID
                                                    select d1;
                // Devices never seen before are reported only if they arrive available. For
                // example, with a cache of {A on, B off, C on} and a message of {A off, B on, D
                // on}, offline is {A, C} and available is {B, D}.
                available.AddRange(message.Devices.Except(newonline).Where(device => device.Available));

                //update the device cache
                this.devices.Clear();
                this.devices.AddRange(message.Devices);

                // If several entries match, the last one wins. If none matches, the previous
                // connectedDevice is kept rather than cleared.
                foreach (DeviceInfo di in this.devices)
                {
                    if (this.Address.Device == di.DeviceAddress)
                    {
                        this.connectedDevice = di;
                    }
                }

                if(this.primaryDeviceID != message.CurrentPrimary)
                {
                    this.primaryDeviceID = message.CurrentPrimary;
                    // This event and the ones below are raised while the lock on devices is held,
                    // after the cache has been replaced, so handlers see the new Devices.
                    FireEventHandler(PrimaryChanged, EventArgs.Empty);
                }

                //update event
                FireEventHandler(DeviceListUpdated, EventArgs.Empty);

                //fire available event
                foreach (DeviceInfo d in available)
                {
                    FireEventHandler(DeviceAvailable, new DeviceEventArgs(d));
                }

                //fire unavailable event
                foreach (DeviceInfo d in offline)
                {
                    FireEventHandler(DeviceUnavailable, new DeviceEventArgs(d));
                }

                //allow extending class to recieve message
                OnDeviceList(message);
            }
        }

        /// <summary>
        /// The caller has already raised DeviceListUpdated, so the base version raises it a second
        /// time for the same list.
        /// </summary>
        protected virtual void OnDeviceList(EVTEVO.Protocol.Device.DeviceListMessage message)
        {
            FireEventHandler(DeviceListUpdated, EventArgs.Empty);
        }

        #endregion

        #region generic handlers

        protected override void handler_MessageReceived(object sender, IO.GenericEventArgs<EVTEVO.Protocol.Message> e)
        {
            if (e.Args.Service == 1)
            {
                this.registrationSwitch.HandleMessage(sender, e.Args);
            }

            if (e.Args.Service == 3)
            {
                this.deviceSwitch.HandleMessage(sender, e.Args);
            }

            // While stamping is on, messages carrying this connection's own address are withheld
            // from the base handler. The switches above still receive them.
            if (e.Args.Source != this.address || SetSourceAddress == false)
            {
                base.handler_MessageReceived(sender, e);
            }

        }

        #endregion

        #region registration handlers

        private void registrationSwitch_RegistrationAcceptedResponseReceived(object sender, ProtocolMessageArgs<RegistrationAcceptedMessage> e)
        {
            OnRegistered(e.Message);
        }

        private void deviceSwitch_DeviceListResponseReceived(object sender, ProtocolMessageArgs<DeviceListMessage> e)
        {
            OnDeviceListRecieved(e.Message);
        }

        private void deviceSwitch_DeviceListEventReceived(object sender, ProtocolMessageArgs<DeviceListMessage> e)
        {
            OnDeviceListRecieved(e.Message);
        }
        #endregion

        #region overrides

        public override void SendMessage(EVTEVO.Protocol.Message message)
        {
            if(this.SetSourceAddress)
            {
                // Stamping overwrites any source the caller set on the message.
                message.Source = this.Address;
            }
            
            base.SendMessage(message);
        }

        #endregion
    }
}
