// Stand-in for the event manager, the program that hosts the SystemServer of a device. It is not
// part of this code base: this plain replacement answers what clients ask the event manager
// itself (registration, the device list and device registration) and routes every other message
// with SystemServer.RouteMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.IO;
using EVTEVO.Networking;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;
using EVTEVO.Protocol.Discovery;
using EVTEVO.Protocol.Registration;

namespace EVTEVO.StandIn
{
    public class StandInEventManager : IDisposable
    {
        private SystemServer server;
        private MessageQueue queue;

        public StandInEventManager(int port)
        {
            Devices = new List<DeviceInfo>();
            server = new SystemServer(port);
            queue = new MessageQueue(server);
            queue.MessageAvailable += queue_MessageAvailable;
            server.ClientDisconnected += server_ClientDisconnected;
            queue.Start();
            if (!server.Start())
                throw new InvalidOperationException("Port " + port + " is in use");
        }

        /// <summary>
        /// The devices the device list answers with.
        /// </summary>
        public List<DeviceInfo> Devices { get; private set; }

        public Guid LocationID { get; set; }

        public SystemServer Server
        {
            get { return server; }
        }

        public void Dispose()
        {
            server.Stop(true);
            queue.Stop();
            if (discovery != null)
                discovery.Enabled = false;
        }

        private DeviceDiscovery discovery;

        /// <summary>
        /// Answers UDP discovery requests for this device, as the event manager of a device does.
        /// The answer is broadcast rather than sent back to the asker, since on one machine every
        /// listener shares the discovery port and only a broadcast reaches them all.
        /// </summary>
        public void AnswerDiscovery(string name, Guid id, Guid deviceType)
        {
            discovery = new DeviceDiscovery();
            EventHandler answer = (s, e) =>
            {
                IAmHereMessage here = new IAmHereMessage(Classes.Response);
                here.Name = name;
                here.ID = id;
                here.DeviceType = deviceType;
                here.IsPrimaryDevice = true;
                here.PrimaryDeviceID = id;
                here.LocationID = LocationID;
                discovery.BroadcastMessage(here.GetMessageArray());
            };
            discovery.DiscoveryRequestReceieved += (s, e) => answer(s, e);
            discovery.DiscoveryAtLocationRequestReceieved += (s, e) =>
            {
                if (e.Message.LocationID == LocationID)
                    answer(s, e);
            };
            discovery.Enabled = true;
        }

        private void queue_MessageAvailable(object sender, GenericEventArgs<Message> e)
        {
            SystemConnection from = (SystemConnection)sender;
            Message message = e.Args;
            if (message.Service == Services.Registration && message.MessageType == Protocol.Registration.MessageTypes.RegisterRequest)
                Register(from, new RegisterRequestMessage(message.GetMessage()));
            else if (message.Service == Services.Device && (message.Destination.Component == Components.EventManager
                || message.MessageType == Protocol.Device.MessageTypes.DeviceListRequest))
                AnswerDevice(from, message);
            else if (message.Service == Services.Device && message.MessageType == Protocol.Device.MessageTypes.UnregisterDevice)
                Unregister(from, new UnregisterDeviceMessage(message.GetMessage()));
            else
                server.RouteMessage(message);
        }

        private void Register(SystemConnection from, RegisterRequestMessage request)
        {
            from.ServicesSubscribed = new HashSet<byte>(request.ServicesRequested);
            foreach (byte service in request.ServicesProvided)
                from.ServicesProvided.Add(service);
            from.Label = request.Label;

            RegistrationAcceptedMessage accepted = new RegistrationAcceptedMessage(Classes.Response);
            accepted.SystemAddress = from.Address.System;
            accepted.DeviceAddress = from.Address.Device;
            accepted.ComponentAddress = from.Address.Component;
            accepted.LocationID = LocationID;
            Reply(from, accepted);

            ClientConnectedMessage connected = new ClientConnectedMessage(Classes.Event);
            connected.Client = ClientOf(from);
            Broadcast(from.Address, connected);
        }

        private void AnswerDevice(SystemConnection from, Message message)
        {
            switch (message.MessageType)
            {
                case Protocol.Device.MessageTypes.DeviceListRequest:
                    DeviceListMessage list = new DeviceListMessage(Classes.Response);
                    lock (Devices)
                    {
                        foreach (DeviceInfo device in Devices)
                            list.Devices.Add(device);
                    }
                    Reply(from, list);
                    break;
                case Protocol.Device.MessageTypes.RegisterWithLocation:
                    RegisterWithLocationMessage location = new RegisterWithLocationMessage(message.GetMessage());
                    LocationID = location.LocationID;
                    Reply(from, new RegistrationStatusMessage(Classes.Response) { Success = location.LocationID != Guid.Empty });
                    break;
                case Protocol.Device.MessageTypes.RegisterWithDevice:
                    RegisterWithDeviceMessage withDevice = new RegisterWithDeviceMessage(message.GetMessage());
                    System.Net.IPAddress ip;
                    Reply(from, new RegistrationStatusMessage(Classes.Response) { Success = System.Net.IPAddress.TryParse(withDevice.IPAddress, out ip) });
                    break;
                case Protocol.Device.MessageTypes.RegisterWithDatabase:
                    RegisterWithDatabaseMessage database = new RegisterWithDatabaseMessage(message.GetMessage());
                    Reply(from, new RegisterWithDatabaseStatusMessage(Classes.Event) { Success = database.DatabaseName.Length > 0 && database.IPPort > 0 });
                    break;
            }
        }

        private void Unregister(SystemConnection from, UnregisterDeviceMessage request)
        {
            int removed;
            DeviceListMessage remaining = new DeviceListMessage(Classes.Event);
            lock (Devices)
            {
                removed = Devices.RemoveAll(d => d.ID == request.DeviceID);
                foreach (DeviceInfo device in Devices)
                    remaining.Devices.Add(device);
            }
            Reply(from, new UnregisterDeviceStatusMessage(Classes.Response) { DeviceID = request.DeviceID, Success = removed > 0 });
            Broadcast(server.Address, remaining);
        }

        private void server_ClientDisconnected(object sender, Server<SystemConnection, SystemMessageHandler, Message>.ClientConnectionArgs e)
        {
            ClientDisconnectedMessage disconnected = new ClientDisconnectedMessage(Classes.Event);
            disconnected.Client = ClientOf(e.Client);
            Broadcast(e.Client.Address, disconnected);
        }

        private static Client ClientOf(SystemConnection connection)
        {
            Client client = new Client();
            client.System = connection.Address.System;
            client.Device = connection.Address.Device;
            client.Component = connection.Address.Component;
            client.Label = connection.Label ?? "";
            foreach (byte service in connection.ServicesProvided)
                client.ServicesProvided.Add(service);
            return client;
        }

        private void Reply(SystemConnection to, Message message)
        {
            message.Source = server.Address;
            message.Destination = to.Address;
            to.SendMessage(message);
        }

        private void Broadcast(Address source, Message message)
        {
            message.Source = source;
            message.Destination = Addresses.SystemBroadcast;
            server.RouteMessage(message);
        }
    }
}
