namespace EVTEVO.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;

    using EVTEVO.IO;

    /// <summary>
    /// Base class representing a "server" or acceptor of incoming connections
    /// </summary>
    /// <typeparam name="SocketWrapperType"> Type of connection object - should be of SocketWrapper </typeparam>
    /// <typeparam name="MessageHandlerType"> Type of message handler. This type will be used by SocketWrapper </typeparam>
    /// <typeparam name="MessageType"> Type of message. SocketWrapper will parse messages from a byte steam into this given type </typeparam>
    public class Server<SocketWrapperType, MessageHandlerType, MessageType>
        where SocketWrapperType : SocketWrapper<MessageHandlerType, MessageType>, new()
        where MessageHandlerType : IMessageHandler<MessageType>, new()
    {
        /// <summary>
        /// Collection of client connections
        /// </summary>
        private List<SocketWrapperType> connections = null;

        /// <summary>
        /// TCP port
        /// </summary>
        private int port;

        /// <summary>
        /// Listening socket
        /// </summary>
        private Socket listeningSocket = null;

        /// <summary>
        /// Flag indicating that server is listening
        /// </summary>
        private bool listening;

        /// <summary>
        /// Gets the connections.
        /// </summary>
        /// <value>
        /// The connections.
        /// </value>
        public List<SocketWrapperType> Connections
        {
            get { return this.connections; }
        }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port
        {
            get { return this.port; }
        }

        /// <summary>
        /// Gets the listening socket.
        /// </summary>
        /// <value>
        /// The listening socket
        /// </value>
        protected Socket ListeningSocket
        {
            get { return this.listeningSocket; }
        }

        /// <summary>
        /// Occurs when [client connected].
        /// </summary>
        public event EventHandler<ClientConnectionArgs> ClientConnected;

        /// <summary>
        /// Occurs when [client disconnected].
        /// </summary>
        public event EventHandler<ClientConnectionArgs> ClientDisconnected;

        /// <summary>
        /// Occurs when [message received].
        /// </summary>
        public event EventHandler<GenericEventArgs<MessageType>> MessageReceived;

        /// <summary>
        /// Initializes a new instance of the <see cref="Server{SocketWrapperType,MessageHandlerType, MessageType}" /> class.
        /// </summary>
        /// <param name="port">The port.</param>
        public Server(int port)
        {
            this.port = port;
            this.connections = new List<SocketWrapperType>();
        }

        /// <summary>
        /// Start this server..
        /// </summary>
        /// <returns>Whether starting was successful</returns>
        public bool Start()
        {
            try
            {
                // Only IPv4 is accepted; the socket is bound to every local interface on the
                // configured port.
                this.listeningSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                // Turning off exclusive use lets another socket share this port; it must be set
                // before Bind to take effect.
                this.listeningSocket.ExclusiveAddressUse = false;

                this.listeningSocket.Bind(new IPEndPoint(IPAddress.Any, this.port));
                // Up to 20 pending connections can wait in the queue before the next accept picks
                // them up.
                this.listeningSocket.Listen(20);

                // This must be set before the first BeginAccept, because EndAccept re-arms the
                // accept loop only while it is true.
                this.listening = true;

                // One accept is pending at a time; each completion in EndAccept starts the next
                // one.
                this.listeningSocket.BeginAccept(this.EndAccept, new AsyncAcceptState() { InitiatingSocket = this.listeningSocket });

                return true;
            }
            catch
            {
                // A failure in any step, such as the port already being bound, returns false, and
                // the partly created socket stays in the field.
                return false;
            }
        }

        /// <summary>
        /// Stops listening for new clients.
        /// </summary>
        /// <param name="disconnectClients">if set to <c>true</c> [disconnect clients].</param>
        public void Stop(bool disconnectClients)
        {
            try
            {
                // Clearing the flag first stops EndAccept from re-arming once Close completes the
                // pending accept.
                this.listening = false;

                if (this.listeningSocket != null)
                {
                    this.listeningSocket.Close();
                }

                if (disconnectClients && this.connections != null)
                {
                    lock (this.connections)
                    {
                        // The list is copied because Disconnect can raise Disconnected, whose
                        // handler removes the client from this same list.
                        SocketWrapperType[] connectionsToKill = new SocketWrapperType[this.connections.Count];

                        if (connectionsToKill != null)
                        {
                            this.connections.CopyTo(connectionsToKill);

                            foreach (SocketWrapperType cc in connectionsToKill)
                            {
                                if (cc != null)
                                {
                                    // The lock is re-entrant on the same thread, so a Disconnected
                                    // handler that runs synchronously here can lock the list
                                    // again.
                                    cc.Disconnect();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, so Stop never throws to the caller.
                Trace.TraceInformation("Server.Stop error: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the message to all clients.
        /// </summary>
        /// <param name="message">The message.</param>
        public void SendMessageToAll(MessageType message)
        {
            // SendMessage runs while the lock is held, so a slow send holds up connects,
            // disconnects and routing until it returns.
            lock (this.connections)
            {
                foreach (SocketWrapperType client in this.connections)
                {
                    client.SendMessage(message);
                }
            }
        }

        /// <summary>
        /// Called when [client message].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GenericEventArgs{string}" /> instance containing the event data.</param>
        private void newClient_MessageReceived(object sender, GenericEventArgs<MessageType> e)
        {
            // The sender is always a wrapper registered in AddConnection, so the cast holds for
            // every event received through this handler.
            this.OnClientMessage((SocketWrapperType)sender, e.Args);
        }

        /// <summary>
        /// Prepares the new socket wrapper.
        /// </summary>
        /// <param name="incomingSocket">The incoming socket.</param>
        /// <returns>Prepared socket wrapper</returns>
        protected virtual SocketWrapperType PrepareSocketWrapper(Socket incomingSocket)
        {
            // Derived servers override this to set extra wrapper properties before the wrapper is
            // wired up.
            SocketWrapperType newWrapper = new SocketWrapperType();

            newWrapper.Socket = incomingSocket;

            return newWrapper;
        }

        /// <summary>
        /// Ends the accept.
        /// </summary>
        /// <param name="ar">The <see cref="System.IAsyncResult" /> instance containing the event data.</param>
        private void EndAccept(IAsyncResult ar)
        {
            Socket connection = null;

            AsyncAcceptState stateInfo = ar.AsyncState as AsyncAcceptState;

            try
            {
                // After Stop closes the listening socket, this call throws and the catch swallows
                // the error.
                connection = stateInfo.InitiatingSocket.EndAccept(ar);
                this.AddConnection(connection);
            }
            catch (Exception)
            {
                // A socket that was accepted but failed in AddConnection is closed, so it is not
                // leaked.
                if (connection != null)
                {
                    connection.Close();
                }

                connection = null;
            }

            try
            {
                // The loop is re-armed even after a failed accept, so one bad connection does not
                // stop the server listening.
                if (this.listening)
                {
                    stateInfo.InitiatingSocket.BeginAccept(this.EndAccept, stateInfo);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Could not BeginAccept: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds the connection.
        /// </summary>
        /// <param name="newConnection">The new connection.</param>
        private void AddConnection(Socket newConnection)
        {
            try
            {
                // The handlers are attached and the client is stored before receiving starts, so
                // no message or disconnect is missed.
                SocketWrapperType newClient = this.PrepareSocketWrapper(newConnection);

                // handle messages
                newClient.MessageReceived += new EventHandler<GenericEventArgs<MessageType>>(this.newClient_MessageReceived);

                // handle disconnect
                newClient.Disconnected += new EventHandler<DisconnectedEventArgs>(this.newClient_Disconnected);

                lock (this.connections)
                {
                    this.connections.Add(newClient);
                }
                
                // The override runs before the public event, so subscribers see values it sets,
                // such as the assigned address.
                this.OnClientConnected(newClient);

                this.FireEvent<ClientConnectionArgs>(this.ClientConnected, new ClientConnectionArgs { Client = newClient, EndPoint = newConnection.RemoteEndPoint });

                // Receiving starts last; if an earlier step throws, the wrapper stays in the list
                // but never receives.
                newClient.StartReceiving();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error adding connection: " + ex.Message);
            }
        }

        /// <summary>
        /// Called when [client message].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="message">The message.</param>
        protected virtual void OnClientMessage(SocketWrapperType sender, MessageType message)
        {
            this.FireEvent<GenericEventArgs<MessageType>>(this.MessageReceived, sender, new GenericEventArgs<MessageType>() { Args = message });
        }

        /// <summary>
        /// Called when [client disconnected].
        /// </summary>
        /// <param name="disconnectedClient">The disconnected client.</param>
        protected virtual void OnClientDisconnected(SocketWrapperType disconnectedClient)
        {
            // The handlers are detached so the server no longer references this wrapper and takes
            // no further events from it.
            disconnectedClient.MessageReceived -= this.newClient_MessageReceived;
            disconnectedClient.Disconnected -= this.newClient_Disconnected;
        }

        /// <summary>
        /// Called when [client connected].
        /// </summary>
        /// <param name="newClient">The new client.</param>
        protected virtual void OnClientConnected(SocketWrapperType newClient)
        {
        }

        /// <summary>
        /// Called when [client disconnected].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DisconnectedEventArgs" /> instance containing the event data.</param>
        private void newClient_Disconnected(object sender, DisconnectedEventArgs e)
        {
            // Disconnect can fire more than once for a wrapper; the Contains check keeps removal
            // idempotent.
            SocketWrapperType clientWrapper = sender as SocketWrapperType;

            if (clientWrapper != null)
            {
                lock (this.connections)
                {
                    if (this.connections.Contains(clientWrapper))
                    {
                        this.connections.Remove(clientWrapper);
                        Trace.TraceInformation("Client Removed from Server: " + clientWrapper.ToString());
                    }
                }


                // This runs outside the lock, so an override may take its own locks without
                // nesting under the connection list.
                this.OnClientDisconnected(clientWrapper);

                this.FireEvent<ClientConnectionArgs>(this.ClientDisconnected, new ClientConnectionArgs { Client = clientWrapper });
            }
        }

        /// <summary>
        /// Fires the event.
        /// </summary>
        /// <typeparam name="B">Generic event parameter type</typeparam>
        /// <param name="eventToFire">The event to fire.</param>
        /// <param name="args">The arguments.</param>
        private void FireEvent<B>(EventHandler<B> eventToFire, B args) where B : EventArgs
        {
            if (eventToFire != null)
            {
                // The event is raised with the server as sender; the overload below passes the
                // client wrapper instead.
                eventToFire(this, args);
            }
        }

        /// <summary>
        /// Fires the event.
        /// </summary>
        /// <typeparam name="B">Generic event parameter type</typeparam>
        /// <param name="eventToFire">The event to fire.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The arguments.</param>
        private void FireEvent<B>(EventHandler<B> eventToFire, object sender, B args) where B : EventArgs
        {
            if (eventToFire != null)
            {
                // MessageReceived uses this overload, so its sender is the client connection and
                // not the server.
                eventToFire(sender, args);
            }
        }

        /// <summary>
        /// Event arguments raised during client connection or disconnection events
        /// </summary>
        public class ClientConnectionArgs : EventArgs
        {
            /// <summary>
            /// Gets or sets the client.
            /// </summary>
            /// <value>
            /// The client.
            /// </value>
            public SocketWrapperType Client { get; set; }

            /// <summary>
            /// Gets or sets the end point.
            /// </summary>
            /// <value>
            /// The end point.
            /// </value>
            public System.Net.EndPoint EndPoint { get; set; }
        }

        /// <summary>
        /// Contains async state information used for accepting new connections
        /// </summary>
        public class AsyncAcceptState
        {
            /// <summary>
            /// Gets or sets the listening socket.
            /// </summary>
            /// <value>
            /// The listening socket.
            /// </value>
            public System.Net.Sockets.Socket InitiatingSocket { get; set; }
        }
    }
}
