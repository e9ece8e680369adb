/*
 * Wraps a TCP socket so that bytes read from it are fed to a message handler, and reads, writes,
 * errors, parsed messages, connects and disconnects are raised as events. Connect or the Socket
 * setter builds an AsyncStreamIO over a NetworkStream and hooks its callbacks through
 * PrepareStream, and StartReceiving then begins reading. Each chunk that is read goes to the
 * handler's Append, and the handler's MessageReceived and ParseError events are passed on outward.
 * A zero-length read or a read error closes the socket with LostConnection unless socketClosing
 * shows that Disconnect started the close. Every event goes through FireEventHandler, which sends
 * it through SyncObject, through WpfSyncObject or by a direct call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Net.Sockets;
using System.ComponentModel;
using EVTEVO.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using EVTEVO.Protocol;

namespace EVTEVO.Networking
{
    public class SocketWrapper<MessageHandlerType, MessageType>
        where MessageHandlerType : IMessageHandler<MessageType>, new()
    {
        Socket socket;
        MessageHandlerType handler;
        IPEndPoint endPoint;

        /// <summary>
        /// Get or set the connection socket
        /// </summary>
        public Socket Socket
        {
            get { return socket; }
            set
            {
                // Tears down any current connection before the new socket is adopted, and clears
                // socketClosing so that a later remote close is reported as LostConnection.
                Disconnect();
                socketClosing = false;
                socket = value;
                // Passing false for ownsSocket means closing the stream leaves the socket open;
                // CloseSocket and Disconnect close it separately.
                stream = new AsyncStreamIO(new NetworkStream(socket, false));
                PrepareStream();
                endPoint = (IPEndPoint)socket.RemoteEndPoint;
            }
        }
        private bool enableKeepAlives = true;

        /// <summary>
        /// Get or set whenever connection should perform keepalive checks
        /// </summary>
        public bool EnableKeepAlives
        {
            get { return enableKeepAlives; }
            set { enableKeepAlives = value; }
        }

        /// <summary>
        /// Get handler of this socket connection
        /// </summary>
        public MessageHandlerType Handler
        {
            get { return handler; }
        }

        /// <summary>
        /// Gets the endpoint information of the connection
        /// </summary>
        public IPEndPoint EndPoint
        {
            get { return endPoint; }
        }

        protected ISynchronizeInvoke syncObject;

        /// <summary>
        /// Get or sets object used to sync. events back to caller thread.
        /// </summary>
        public ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }

        DispatcherObject wpfSyncObject;

        /// <summary>
        /// WPF Sync. object. Set if using within a WPF program.
        /// </summary>
        public DispatcherObject WpfSyncObject
        {
            get { return wpfSyncObject; }
            set { wpfSyncObject = value; }
        }

        AsyncStreamIO stream;

        /// <summary>
        /// Returns whenever connection is established
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return socket != null && socket.Connected;
            }
        }

        /// <summary>
        /// Set by Disconnect just before Shutdown, so the zero-length read or read error that its
        /// own shutdown causes does not start a second close with LostConnection.
        /// </summary>
        bool socketClosing = false;

        public SocketWrapper()
        {
            // The handler lives as long as this wrapper and is kept across reconnects, so any
            // partial data it holds is not reset by Connect.
            handler = new MessageHandlerType();
            handler.MessageReceived += handler_MessageReceived;
            handler.ParseError += handler_ParseError;

            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public void Disconnect()
        {
            if (socket != null)
            {
                if (socket.Connected)
                {
                    // If an override returns false, the disconnect is cancelled: no shutdown, no
                    // close and no events.
                    if (BeforeDisconnect())
                    {
                        try
                        {
                            socketClosing = true;
                            socket.Shutdown(SocketShutdown.Both);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // Runs even when Shutdown throws, so the socket is always closed and
                            // Disconnected is raised with SocketClosed before the AfterDisconnect
                            // hook.
                            CloseSocket(DisconnectedReason.SocketClosed);
                            AfterDisconnect();
                        }
                    }
                }
                else
                {
                    // A socket that is not connected is closed quietly, with no Disconnected event
                    // and no hooks.
                    CloseStream();
                    socket.Close();
                }
            }
        }

        private void CloseStream()
        {
            if (stream != null)
            {
                // Handlers are removed before Close so that callbacks triggered by closing the
                // stream no longer reach this wrapper.
                stream.DataRead -= StreamDataRead;
                stream.DataWritten -= StreamDataWritten;
                stream.WriteError -= StreamWriteError;
                stream.ReadError -= StreamReadError;
                stream.Close();
                stream = null;
            }
        }

        private void CloseSocket(DisconnectedReason reason)
        {
            CloseStream();
            socket.Close();
            // Disconnected is raised before AfterDisconnection, and both run for user and
            // lost-connection closes alike, unlike AfterDisconnect.
            FireEventHandler(Disconnected, new DisconnectedEventArgs(reason));
            AfterDisconnection(reason);
        }

        public bool Connect(IPEndPoint remoteAddress)
        {
            if (socket != null)
            {
                Disconnect();
            }
            socketClosing = false;
            bool success = false;

            // Recreate socket, if reconnection is made
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            if (enableKeepAlives)
            {
                // Setup keepalive checking
                uint dummy = 0;
                // Builds the Windows tcp_keepalive structure of three 4-byte uints, 12 bytes in
                // all: on/off = 1 at offset 0, idle time 5000 ms at offset 4 and probe interval
                // 1000 ms at offset 8.
                byte[] inOptionValues = new byte[Marshal.SizeOf(dummy) * 3];
                BitConverter.GetBytes((uint)1).CopyTo(inOptionValues, 0);
                BitConverter.GetBytes((uint)5000).CopyTo(inOptionValues, Marshal.SizeOf(dummy));
                BitConverter.GetBytes((uint)1000).CopyTo(inOptionValues, Marshal.SizeOf(dummy) * 2);

                socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
            }
            try
            {
                // Stored before the attempt, so Reconnect retries the same endpoint even when this
                // attempt fails.
                endPoint = remoteAddress;
                BeforeConnect();
                socket.Connect(remoteAddress);
                stream = new AsyncStreamIO();
                stream.SyncObject = syncObject;
                // Handlers are attached before Open so that no stream callback is missed; reading
                // itself starts only when StartReceiving is called.
                PrepareStream();
                stream.Open(new NetworkStream(socket));
                success = true;
            }
            catch
            {
                // Any exception from the hooks, Connect or stream setup is turned into a false
                // return.
                success = false;
            }
            finally
            {
                // AfterConnect runs whether or not the attempt succeeded, and Connected is raised
                // only on success.
                AfterConnect();
                if (success)
                {
                    FireEventHandler(Connected, EventArgs.Empty);
                }
            }
            return success;
        }

        public bool Connect(string remoteHost, int port)
        {
            IPAddress remoteAddress;
            try
            {
                remoteAddress = IPAddress.Loopback;
                // A host name that does not parse as an address is resolved through DNS, and the
                // loop keeps the last IPv4 address in the list.
                if (!IPAddress.TryParse(remoteHost, out remoteAddress))
                {
                    IPHostEntry entry = Dns.GetHostEntry(remoteHost);
                    foreach (IPAddress addr in entry.AddressList)
                    {
                        if (addr.AddressFamily == AddressFamily.InterNetwork)
                        {
                            remoteAddress = addr;
                        }
                    }
                }
                return Connect(new IPEndPoint(remoteAddress, port));
            }
            catch
            {
                return false;
            }
        }

        private void PrepareStream()
        {
            stream.DataRead += StreamDataRead;
            stream.DataWritten += StreamDataWritten;
            stream.WriteError += StreamWriteError;
            stream.ReadError += StreamReadError;
        }

        public bool Reconnect()
        {
            return Connect(endPoint);
        }

        public void Send(byte[] bytes)
        {
            // Data is dropped without notice when there is no stream or no connected socket.
            if (stream != null && socket != null && socket.Connected)
            {
                stream.Write(bytes);
            }
        }

        public virtual void SendMessage(MessageType message)
        {
            IList<byte> rawData = handler.GetBytes(message);
            // Handlers that already return a byte[] are sent without copying; any other
            // IList<byte> is copied into a new array first.
            if (rawData.GetType() == typeof(byte[]))
                Send((byte[])rawData);
            else
            {
                List<byte> list = new List<byte>(rawData);
                Send(list.ToArray());
            }
        }

        public void StartReceiving()
        {
            if (stream != null)
            {
                stream.BeginRead();
            }
        }

        protected virtual bool BeforeDisconnect()
        {
            return true;
        }

        protected virtual void AfterDisconnect()
        {

        }

        protected virtual void AfterDisconnection(DisconnectedReason reason)
        {

        }

        protected virtual void BeforeConnect()
        {
        }

        protected virtual void AfterConnect()
        {
        }

        #region MessageHandling

        protected virtual void handler_MessageReceived(object sender, GenericEventArgs<MessageType> e)
        {
            FireEventHandler(MessageReceived, e);
        }

        private void handler_ParseError(object sender, GenericEventArgs<Exception> e)
        {
            FireEventHandler(ProtocolParseError, e);
        }

        #endregion

        #region Socket and StreamIO events
        private void StreamDataWritten(object sender, DataArgs e)
        {
            // Reports the buffer and byte count that the stream says it wrote.
            FireEventHandler(DataSendCompleted, new ResultArgs()
            {
                Message = e.data,
                NumberOfBytes = e.length
            });
        }

        private void StreamWriteError(object sender, GenericEventArgs<Exception> e)
        {
            if (e.Args is ObjectDisposedException)
            {
                FireEventHandler(DataSendError, new ResultArgs()
                {
                    Error = SocketError.ConnectionAborted
                });
            }
            else
            {
                FireEventHandler(DataSendError, new ResultArgs()
                {
                    Error = SocketError.ConnectionAborted
                });
            }
        }

        private void StreamDataRead(object sender, DataArgs e)
        {
            // A positive length is data, and a zero length is the normal sign that the remote side
            // closed its end.
            if (e.length > 0)
            {
                try
                {
                    handler.Append(e.data, 0, e.length);
                    FireEventHandler(DataReceiveCompleted, new ResultArgs()
                    {
                        Message = e.data,
                        NumberOfBytes = e.length
                    });
                }
                catch (Exception)
                {

                }
            }
            else if (!socketClosing)
            {
                // Lost connection
                CloseSocket(DisconnectedReason.LostConnection);
            }
        }

        private void StreamReadError(object sender, GenericEventArgs<Exception> e)
        {
            // If stream is null or stream is not the invoking object, return
            if (stream == null || (stream != null && stream != sender))
                return;
            if (e.Args is System.IO.IOException)
            {
                FireEventHandler(DataReceiveError, new ResultArgs()
                {
                    Error = SocketError.ConnectionAborted
                });
            }
            else if (e.Args is ObjectDisposedException)
            {
                FireEventHandler(DataReceiveError, new ResultArgs()
                {
                    Error = SocketError.ConnectionAborted
                });
            }
            else if (e.Args is SocketException)
            {
                // Only a SocketException keeps its own error code; every other exception is
                // reported as ConnectionAborted.
                FireEventHandler(DataReceiveError, new ResultArgs()
                {
                    Error = (e.Args as SocketException).SocketErrorCode
                });
            }
            else
            {
                FireEventHandler(DataReceiveError, new ResultArgs()
                {
                    Error = SocketError.ConnectionAborted
                });
            }

            // A read error closes the connection unless Disconnect is already closing it.
            if (!socketClosing)
            {
                CloseSocket(DisconnectedReason.LostConnection);
            }
        }
        #endregion

        #region Events

        // Events
        public event EventHandler<ResultArgs> DataSendCompleted;
        public event EventHandler<ResultArgs> DataSendError;
        public event EventHandler<ResultArgs> DataReceiveCompleted;
        public event EventHandler<GenericEventArgs<MessageType>> MessageReceived;
        public event EventHandler<ResultArgs> DataReceiveError;
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public event EventHandler<EventArgs> Connected;
        public event EventHandler<GenericEventArgs<Exception>> ProtocolParseError;

        /// <summary>
        /// The order of preference is SyncObject first, whose BeginInvoke queues the handler and
        /// returns without waiting, then the WPF Dispatcher, whose Invoke blocks until the handler
        /// has run, and otherwise a direct call on the current thread.
        /// </summary>
        protected void FireEventHandler<T>(EventHandler<T> eventToFire, T args) where T : EventArgs
        {
            if (eventToFire != null)
            {
                if (syncObject != null)
                {
                    syncObject.BeginInvoke(eventToFire, new object[] { this, args });
                }
                else
                {
                    if (wpfSyncObject != null)
                    {
                        wpfSyncObject.Dispatcher.Invoke(eventToFire, new object[] { this, args });
                    }
                    else
                    {
                        eventToFire(this, args);
                    }
                }
            }
        }

        protected void FireEventHandler(EventHandler eventToFire, EventArgs args)
        {
            if (eventToFire != null)
            {
                if (syncObject != null)
                {
                    // Unlike the generic overload, this one uses Invoke and waits for the handler
                    // to finish on the sync thread.
                    syncObject.Invoke(eventToFire, new object[] { this, args });
                }
                else
                {
                    if (wpfSyncObject != null)
                    {
                        wpfSyncObject.Dispatcher.Invoke(eventToFire, new object[] { this, args });
                    }
                    else
                    {
                        eventToFire(this, args);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// A wrapper bound to SystemMessageHandler, with Message as the message type.
    /// </summary>
    public class BasicConnection : SocketWrapper<SystemMessageHandler, Message>
    {
    }
}
