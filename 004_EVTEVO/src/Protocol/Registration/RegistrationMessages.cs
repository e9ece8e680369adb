/*
 * Defines the messages of the registration service: registering and unregistering, client lists,
 * client connect and disconnect notices, service changes, a system address and a connection test.
 * Each class has two constructors. One takes a Classes value for a message built locally and
 * passes Service.Number and its own MessageTypes constant to MessageTypeBase; the other takes
 * received bytes. BuildData writes the fields through a ProtocolStream into a local buffer and
 * hands it to SetData. ParseData reads the same fields back from data in the same order, so the
 * two must change together. Property setters and BindingList ListChanged handlers set dirty
 * whenever content changes, and every list goes on the wire as a short count followed by its
 * elements.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Protocol;
using System.ComponentModel;

namespace EVTEVO.Protocol.Registration
{
    /// <summary>
    /// Payload: the device type byte, the label string, then the requested services and the
    /// provided services, each as a short count followed by one byte per service.
    /// </summary>
    public class RegisterRequestMessage : MessageTypeBase
    {
        private byte deviceType;
        public byte DeviceType
        {
            get { return deviceType; }
            set
            {
                if (deviceType != value)
                {
                    deviceType = value;
                    // dirty is set only when the value actually changes; assigning the value
                    // already held leaves it untouched.
                    dirty = true;
                }
            }
        }
        private string label = "";
        public string Label
        {
            get { return label; }
            set
            {
                if (label != value)
                {
                    label = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// BindingList is used so its ListChanged event can mark the message dirty on any add,
        /// remove or clear made through the plain IList property.
        /// </summary>
        private BindingList<byte> servicesRequested;
        public IList<byte> ServicesRequested
        {
            get { return servicesRequested; }
        }

        private BindingList<byte> servicesProvided;
        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        /// <summary>
        /// Used for a message built locally. It supplies the service number and message type to the
        /// base and creates both lists with their change handlers attached, so callers can fill
        /// them at once.
        /// </summary>
        public RegisterRequestMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.RegisterRequest)
        {
            this.servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
        }

        

        /// <summary>
        /// Used for received bytes. It creates no lists itself, so ServicesRequested and
        /// ServicesProvided remain null until ParseData assigns them.
        /// </summary>
        public RegisterRequestMessage(IList<byte> data)
            : base(data)
        {
        }


        /// <summary>
        /// Example: device type 5, label "", services requested {2, 3} and none provided produce
        /// byte 5, the label, count 2, bytes 2 and 3, then count 0.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            stream.Write(deviceType);
            stream.Write(label);

            // The cast count also bounds the loop, so the number of bytes written always matches
            // the count written before them.
            short count = (short)servicesRequested.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesRequested[i]);
            }

            count = (short)servicesProvided.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesProvided[i]);
            }

            // Hands the finished buffer to the base class; the local buffer is used nowhere else.
            SetData(buffer);
        }


        protected override void ParseData()
        {
            // New lists with handlers are made here because the data constructor creates none. The
            // handlers are attached before reading, so each Add below raises ListChanged and sets
            // dirty.
            servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out deviceType);
            stream.Read(out label);
            short count = 0;
            stream.Read(out count);
            // The list was just created, so Clear has nothing to remove, but BindingList still
            // raises a reset ListChanged event.
            ServicesRequested.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesRequested.Add(service);
            }

            // The second count is read only after all requested-service bytes, because the layout
            // places the provided list directly after them.
            count = 0;
            stream.Read(out count);
            ServicesProvided.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesProvided.Add(service);
            }
        }

        /// <summary>
        /// Both handlers react to every kind of list change, including the items ParseData adds.
        /// </summary>
        private void servicesRequested_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

        private void servicesProvided_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

        
        
    }

#region RegistrationAccepted
    /// <summary>
    /// Payload: the system, device and component address bytes, the ID and location ID Guids, the
    /// location name, then a short-counted list of available service bytes.
    /// </summary>
    public class RegistrationAcceptedMessage : MessageTypeBase
    {

        private byte systemAddress;
        public byte SystemAddress
        {
            get { return systemAddress; }
            set
            {
                if (systemAddress != value)
                {
                    systemAddress = value;
                    dirty = true;
                }
            }
        }

        private byte deviceAddress;
        public byte DeviceAddress
        {
            get { return deviceAddress; }
            set
            {
                if (deviceAddress != value)
                {
                    deviceAddress = value;
                    dirty = true;
                }
            }
        }

        private byte componentAddress;
        public byte ComponentAddress
        {
            get { return componentAddress; }
            set
            {
                if (componentAddress != value)
                {
                    componentAddress = value;
                    dirty = true;
                }
            }
        }

        private Guid iD;
        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value)
                {
                    iD = value;
                    dirty = true;
                }
            }
        }

        private Guid locationID;
        public Guid LocationID
        {
            get { return locationID; }
            set
            {
                if (locationID != value)
                {
                    locationID = value;
                    dirty = true;
                }
            }
        }

        private string locationName = "";
        public string LocationName
        {
            get { return locationName; }
            set
            {
                if (locationName != value)
                {
                    locationName = value;
                    dirty = true;
                }
            }
        }

        private BindingList<byte> availableServices;
        public IList<byte> AvailableServices
        {
            get { return availableServices; }
        }

        /// <summary>
        /// Creates availableServices with its handler so the list can be filled before BuildData
        /// runs.
        /// </summary>
        public RegistrationAcceptedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.RegistrationAccepted)
        {
            this.availableServices = new BindingList<byte>();
            this.availableServices.ListChanged += new ListChangedEventHandler(availableServices_ListChanged);
        }
        /// <summary>
        /// Leaves availableServices null until ParseData creates it.
        /// </summary>
        public RegistrationAcceptedMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            // The three address bytes are written first, so ParseData must read them before the
            // Guids.
            stream.Write(systemAddress);
            stream.Write(deviceAddress);
            stream.Write(componentAddress);

            stream.Write(iD);
            stream.Write(locationID);
            stream.Write(locationName);
            

            // A single short count precedes the service bytes. For example, services {1, 4} write
            // count 2, then bytes 1 and 4.
            short count = (short)availableServices.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(availableServices[i]);
            }


            SetData(buffer);
        }


        protected override void ParseData()
        {
            // Recreated on every parse, so a second ParseData starts from an empty list. The
            // handler then marks the message dirty as services are added.
            availableServices = new BindingList<byte>();
            this.availableServices.ListChanged += new ListChangedEventHandler(availableServices_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out systemAddress);
            stream.Read(out deviceAddress);
            stream.Read(out componentAddress);

            stream.Read(out iD);
            stream.Read(out locationID);
            stream.Read(out locationName);


            short count = 0;
            stream.Read(out count);
            AvailableServices.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                AvailableServices.Add(service);
            }
        }

        private void availableServices_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

    }
#endregion

#region ClientListRequest

    /// <summary>
    /// Payload is only the requestedService byte, so BuildData and ParseData each handle one field.
    /// </summary>
    public class ClientListRequestMessage : MessageTypeBase
    {
        private byte requestedService;
        public byte RequestedService
        {
            get { return requestedService; }
            set
            {
                if (requestedService != value)
                {
                    requestedService = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// There are no lists to prepare; requestedService starts at 0 until it is set.
        /// </summary>
        public ClientListRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.ClientListRequest)
        {
        }
        public ClientListRequestMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            stream.Write(requestedService);


            SetData(buffer);
        }


        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out requestedService);
        }
    }
#endregion

    #region ClientList

    /// <summary>
    /// Payload: the requestedService byte, then a short count and each Client written as a nested
    /// value.
    /// </summary>
    public class ClientListMessage : MessageTypeBase
    {
        private byte requestedService;
        public byte RequestedService
        {
            get { return requestedService; }
            set
            {
                if (requestedService != value)
                {
                    requestedService = value;
                    dirty = true;
                }
            }
        }

        private BindingList<Client> clients;
        public IList<Client> Clients
        {
            get { return clients; }
        }

        /// <summary>
        /// Creates the clients list with its handler so entries can be added before building.
        /// </summary>
        public ClientListMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.ClientList)
        {
            this.clients = new BindingList<Client>();
            this.clients.ListChanged += new ListChangedEventHandler(clients_ListChanged);
        }
        /// <summary>
        /// clients stays null here until ParseData creates it.
        /// </summary>
        public ClientListMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            stream.Write(requestedService);

            short count = (short)clients.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Clients[i]);
            }


            SetData(buffer);
        }


        protected override void ParseData()
        {
            // Replaces any previous list. A reference taken from Clients before parsing keeps the
            // old list and won't see the parsed entries.
            clients = new BindingList<Client>();
            this.clients.ListChanged += new ListChangedEventHandler(clients_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out requestedService);


            short count = 0;
            stream.Read(out count);
            Clients.Clear();
            for (int i = 0; i < count; i++)
            {
                // Each entry gets its own Client, filled in place by the stream before it is
                // added, so entries never share an object.
                Client client = new Client();
                stream.Read(client);
                Clients.Add(client);
            }
        }

        private void clients_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        
    }
#endregion

#region AdditionalServices
/// <summary>
/// Carries the same two short-counted byte lists as RegisterRequestMessage but without the device
/// type and label in front. The two layouts are therefore not interchangeable.
/// </summary>
public class AdditionalServicesMessage : MessageTypeBase
    {
        private BindingList<byte> servicesRequested;
        public IList<byte> ServicesRequested
        {
            get { return servicesRequested; }
        }

        private BindingList<byte> servicesProvided;
        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        /// <summary>
        /// Both lists are created with handlers so additions made before BuildData mark the message
        /// dirty.
        /// </summary>
        public AdditionalServicesMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.AdditionalServices)
        {
            this.servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
        }



        public AdditionalServicesMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            // The requested list comes first and the provided list second; ParseData relies on
            // that order.
            short count = (short)servicesRequested.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesRequested[i]);
            }

            count = (short)servicesProvided.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesProvided[i]);
            }

            SetData(buffer);
        }


        protected override void ParseData()
        {
            // As in the other list messages, the lists are recreated before reading, and the
            // handlers set dirty as parsed bytes are added.
            servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            short count = 0;
            stream.Read(out count);
            ServicesRequested.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesRequested.Add(service);
            }

            count = 0;
            stream.Read(out count);
            ServicesProvided.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesProvided.Add(service);
            }
        }

        private void servicesRequested_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

        private void servicesProvided_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }   
    }
    #endregion

    #region ClientConnected
    /// <summary>
    /// Payload is a single Client value written as a nested value.
    /// </summary>
    public class ClientConnectedMessage : MessageTypeBase
    {
        private Client client;
        public Client Client
        {
            get { return client; }
            set
            {
                if (client != value)
                {
                    client = value;
                    dirty = true;
                }
            }
        }

        public ClientConnectedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.ClientConnected)
        {
            // An empty Client is created so BuildData has an object to write even if the Client
            // property is never set.
            this.client = new Client();

        }
        public ClientConnectedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            stream.Write(client);

            SetData(buffer);
        }


        protected override void ParseData()
        {
            // The field is pointed at a new Client that the stream fills in place. A Client
            // obtained from the property before parsing keeps its old contents.
            client = new Client();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(client);


        }
    }
#endregion

    #region ClientDisconnected
    /// <summary>
    /// Same layout as ClientConnectedMessage; only the message type passed to the base differs.
    /// </summary>
    public class ClientDisconnectedMessage : MessageTypeBase
    {
        private Client client;
        public Client Client
        {
            get { return client; }
            set
            {
                if (client != value)
                {
                    client = value;
                    dirty = true;
                }
            }
        }

        public ClientDisconnectedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.ClientDisconnected)
        {
            // As with ClientConnectedMessage, a default Client makes BuildData usable before
            // Client is assigned.
            this.client = new Client();

        }
        public ClientDisconnectedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            stream.Write(client);

            SetData(buffer);
        }


        protected override void ParseData()
        {
            // The field is replaced with a new Client, so earlier references to the old one are
            // not updated.
            client = new Client();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(client);


        }
    }
#endregion

    #region IPAddress
    /// <summary>
    /// Payload: the IP as a string, the port as a 16-bit short, then the system byte.
    /// </summary>
    public class SystemIPAddressMessage : MessageTypeBase
    {
        /// <summary>
        /// The address is kept as text exactly as it was set; nothing here checks its format.
        /// </summary>
        string iP = "";
        public string IP
        {
            get { return iP; }
            set
            {
                if (iP != value)
                {
                    iP = value;
                    dirty = true;
                }
            }
        }

        private short port;
        public short Port
        {
            get { return port; }
            set
            {
                if (port != value)
                {
                    port = value;
                    dirty = true;
                }
            }
        }

        private byte system;
        public byte System
        {
            get { return system; }
            set
            {
                if (system != value)
                {
                    system = value;
                    dirty = true;
                }
            }
        }

        public SystemIPAddressMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.SystemIPAddress)
        {
        }
        public SystemIPAddressMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            // Written in the order IP, port, system; ParseData reads them back in the same order.
            stream.Write(iP);
            stream.Write(port);
            stream.Write(system);

            SetData(buffer);
        }


        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out iP);
            stream.Read(out port);
            stream.Read(out system);
            
        }

       
    }
    #endregion

#region RemoveServices
    /// <summary>
    /// Same layout as AdditionalServicesMessage: two short-counted byte lists. Only the message
    /// type passed to the base tells the two apart.
    /// </summary>
    public class RemoveServicesMessage : MessageTypeBase
    {
        private BindingList<byte> servicesRequested;
        public IList<byte> ServicesRequested
        {
            get { return servicesRequested; }
        }

        private BindingList<byte> servicesProvided;
        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        public RemoveServicesMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.RemoveServices)
        {
            this.servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
        }



        public RemoveServicesMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
            List<byte> buffer = new List<byte>();
            ProtocolStream stream = new ProtocolStream(buffer);

            // The requested list is written first, then the provided list, each with its own short
            // count.
            short count = (short)servicesRequested.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesRequested[i]);
            }

            count = (short)servicesProvided.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(servicesProvided[i]);
            }

            SetData(buffer);
        }


        protected override void ParseData()
        {
            // The lists are recreated on each parse with handlers attached before reading, so the
            // parsed entries mark the message dirty.
            servicesRequested = new BindingList<byte>();
            this.servicesRequested.ListChanged += new ListChangedEventHandler(servicesRequested_ListChanged);
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            short count = 0;
            stream.Read(out count);
            ServicesRequested.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesRequested.Add(service);
            }

            count = 0;
            stream.Read(out count);
            ServicesProvided.Clear();
            for (int i = 0; i < count; i++)
            {
                byte service = 0;
                stream.Read(out service);
                ServicesProvided.Add(service);
            }
        }

        private void servicesRequested_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

        private void servicesProvided_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
#endregion
    #region UnregisterRequest
    /// <summary>
    /// Has no payload fields. BuildData writes nothing and doesn't call SetData, and ParseData
    /// reads nothing, so the message type is all the message carries.
    /// </summary>
    public class UnregisterRequestMessage : MessageTypeBase
    {
        public UnregisterRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.UnregisterRequest)
        {
        }
        public UnregisterRequestMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
        }


        protected override void ParseData()
        {

        }


    } 
    #endregion

    #region UnregisterResponse
    /// <summary>
    /// Also field-less, with the same empty BuildData and ParseData as the unregister request.
    /// </summary>
    public class UnregisterResponseMessage : MessageTypeBase
    {
        public UnregisterResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.UnregisterResponse)
        {
        }
        public UnregisterResponseMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
        }


        protected override void ParseData()
        {

        }


    } 
    #endregion

    #region TestConnection
    /// <summary>
    /// Field-less like the unregister messages; it uses type value 255 rather than the next number
    /// in the sequence.
    /// </summary>
    public class TestConnectionMessage : MessageTypeBase
    {
        public TestConnectionMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Registration.Service.Number, MessageTypes.TestConnection)
        {
        }
        public TestConnectionMessage(IList<byte> data)
            : base(data)
        {
        }


        protected override void BuildData()
        {
        }


        protected override void ParseData()
        {

        }


    }
    #endregion

    /// <summary>
    /// Message type bytes that the classes above pass to MessageTypeBase. Each class uses its own
    /// constant and the values are distinct, so a new message needs a value not already listed
    /// here.
    /// </summary>
    public class MessageTypes
    {
        public const byte RegisterRequest = 1;
        public const byte RegistrationAccepted = 2;
        public const byte ClientListRequest = 3;
        public const byte ClientList = 4;
        public const byte AdditionalServices = 5;
        public const byte ClientConnected = 6;
        public const byte ClientDisconnected = 7;
        public const byte SystemIPAddress = 8;
        public const byte RemoveServices = 9;
        public const byte UnregisterRequest = 10;
        public const byte UnregisterResponse = 11;
        /// <summary>
        /// Set apart from the run 1 to 11, so new types can take 12 onward without clashing with
        /// it.
        /// </summary>
        public const byte TestConnection = 255;
    }

    /// <summary>
    /// Number is the service byte that every message class in this namespace passes to the base
    /// constructor along with its message type.
    /// </summary>
    public class Service
    {
        public const byte Number = 1;
    }
}
