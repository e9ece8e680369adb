namespace EVTEVO.Networking
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;

    using EVTEVO.IO;
    using EVTEVO.Protocol;

    /// <summary>
    /// TCP-based server which accepts connecitons of type SystemConnection. 
    /// Can use Address property to assign device ID. Otherwise uses default values
    /// </summary>
    public class SystemServer : Server<SystemConnection, SystemMessageHandler, global::EVTEVO.Protocol.Message>
    {
        /// <summary>
        /// Collection of clients with assigned system addresses
        /// </summary>
        private SortedList<int, SystemConnection> clients;

        /// <summary>
        /// Address of this server and all assigned clients
        /// </summary>
        private Address address = new Address();

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemServer"/> class.
        /// </summary>
        /// <param name="port">The port.</param>
        public SystemServer(int port)
            : base(port)
        {
            // Keys are component numbers; the sorted list keeps assigned components in order.
            this.clients = new SortedList<int, SystemConnection>();
            // Component numbers are handed out from 1 upward by default.
            this.StartingComponentAddress = 1;
        }

        /// <summary>
        /// Gets the clients.
        /// </summary>
        /// <value>
        /// The clients.
        /// </value>
        protected SortedList<int, SystemConnection> Clients
        {
            get { return this.clients; }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public Address Address
        {
            get { return this.address; }
            // A clone is stored, so later changes to the caller's object do not alter this
            // server's address.
            set { this.address = (Address)value.Clone(); }
        }
        
        /// <summary>
        /// Gets or sets the starting component address.
        /// </summary>
        /// <value>
        /// The starting component address.
        /// </value>
        public int StartingComponentAddress { get; set; }
        
        /// <summary>
        /// Prepares the socket wrapper.
        /// </summary>
        /// <param name="incomingSocket">The incoming socket.</param>
        /// <returns>
        /// The newly prepared wrapper
        /// </returns>
        protected override SystemConnection PrepareSocketWrapper(Socket incomingSocket)
        {
            // SetSourceAddress is false because the server itself stamps the source in
            // OnClientMessage.
            return new SystemConnection() { Socket = incomingSocket, SetSourceAddress = false };
        }

        /// <summary>
        /// Routes the message to all client.
        /// </summary>
        /// <param name="messageToRoute">The message to route.</param>
        public void RouteMessage(Message messageToRoute)
        {
            // ignore messages to self
            IEnumerable<SystemConnection> destinations;

            // The query runs lazily inside the foreach below, so the whole enumeration must happen
            // while this lock is held.
            lock (this.Connections)
            {
                // determine where to send (Sources and Destinations are already set)

                if (messageToRoute.Destination.Component == 255)
                {
                    // requests go to the client that provides the service
                    // everything else goes to subscribers
                    if (messageToRoute.Class == EVTEVO.Protocol.Classes.StandardRequest || messageToRoute.Class == EVTEVO.Protocol.Classes.Request)
                    {
                        // Component 255 means no specific target: requests go to the providers of
                        // the service, and all other classes go to its subscribers.
                        destinations =
                            from connections in this.Connections
                            where
                                connections.ServicesProvided.Contains(messageToRoute.Service) &&
                                messageToRoute.Source != connections.Address
                            select connections;
                    }
                    else
                    {
                        destinations =
                            from connections in this.Connections
                            where
                                connections.ServicesSubscribed.Contains(messageToRoute.Service) &&
                                messageToRoute.Source != connections.Address
                            select connections;
                    }
                }
                else 
                {
                    // send to the specific instance targeted
                    destinations =
                        from connections in this.Connections
                        where
                            connections.Address.Component == messageToRoute.Destination.Component &&
                            messageToRoute.Source != connections.Address
                        select connections;
                }

                foreach (SystemConnection connection in destinations)
                {
                    // This repeats the source exclusion in the query, so a message is never echoed
                    // back to its own sender.
                    if (connection.Address != messageToRoute.Source)
                    {
                        connection.SendMessage(messageToRoute);
                    }
                }
            }
        }

        /// <summary>
        /// Called when a client sends a message to the server
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="message">The message.</param>
        protected override void OnClientMessage(SystemConnection sender, EVTEVO.Protocol.Message message)
        {
            // The source is overwritten with the address the server assigned, so a client cannot
            // claim another component's address.
            message.Source = sender.Address;

            base.OnClientMessage(sender, message);
        }

        /// <summary>
        /// Raises the client disconnected event.
        /// </summary>
        /// <param name="disconnectedClient">The disconnected client.</param>
        protected override void OnClientDisconnected(SystemConnection disconnectedClient)
        {
            lock (this.clients)
            {
                // If no component was assigned because all were in use, Component is not the key
                // of this client and nothing is removed.
                if (this.clients.ContainsKey(disconnectedClient.Address.Component))
                {
                    // Freeing the number here lets the next client that connects reuse it.
                    this.clients.Remove(disconnectedClient.Address.Component);
                }
            }
        }

        /// <summary>
        /// Raises the client connected event.
        /// </summary>
        /// <param name="newClient">The new client.</param>
        protected override void OnClientConnected(SystemConnection newClient)
        {
            // Clients take the server's System and Device, and only Component is unique to each
            // client.
            newClient.Address.System = this.Address.System;
            newClient.Address.Device = this.Address.Device;

            int lastComp;

            lock (this.clients)
            {
                // The lowest free number from StartingComponentAddress to 254 is used; 255 is
                // never given out, because it means no specific target. When all are used, no
                // component is assigned.
                for (lastComp = this.StartingComponentAddress; lastComp < 255; lastComp++)
                {
                    if (!this.clients.Keys.Contains(lastComp))
                    {
                        newClient.Address.Component = (byte)lastComp;
                        this.clients[lastComp] = newClient;
                        break;
                    }
                }
            }
        }
    }
}
