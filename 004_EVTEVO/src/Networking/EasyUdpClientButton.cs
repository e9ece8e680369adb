using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Threading;

namespace EVTEVO.Networking
{
    /// <summary>
    /// UdpClients are multicasting by the wrapping this class allows you to send and receive messages on any port you wish.  This really this class isn't used much but as a mockup of how your code should call it.
    ///
    /// </summary>
    public class UdpEasyButton
    {
        /// <summary>
        /// One client per port, keyed by port. The receive callback also looks a client up by value
        /// here to recover the port it listens on.
        /// </summary>
        private SortedList<int, UdpClient> _udps = new SortedList<int, UdpClient>();

        /// <summary>
        /// If you are building a Windows Forms app or a WPF app you can use the appropriate property
        /// to make the Multicast appear on the same thread as the calling Form or Window.  This allows
        /// users to savely perform GUI changes on your forms quickly.
        /// </summary>
        private DispatcherObject wpfSyncObject;
        private ISynchronizeInvoke syncObject;

        /// <summary>
        /// If you are building a Windows Forms app ISynchronizeInvoke, which is a base of Form you can use the appropriate property
        /// to make the Multicast appear on the same thread as the calling Form.  This allows
        /// users to savely perform GUI changes on your forms quickly.
        /// </summary>
        public ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }

        /// <summary>
        /// If you are building a Windows Forms app or a WPF app you can use the appropriate property
        /// to make the Multicast appear on the same thread as the calling Form or Window.  This allows
        /// users to savely perform GUI changes on your forms quickly.
        /// </summary>
        public DispatcherObject WpfSyncObject
        {
            get { return wpfSyncObject; }
            set { wpfSyncObject = value; }
        }

        /// <summary>
        /// Used both to encode outgoing string messages and to decode MessageString on receipt.
        /// With the ASCII default, characters outside ASCII become '?'.
        /// </summary>
        public Encoding Encoding = ASCIIEncoding.ASCII;

        /// <summary>
        /// Where BroadcastMessage sends: the broadcast address unless a program points it
        /// elsewhere, from GlobalConfigurations.Discovery_Address.
        /// </summary>
        public static IPAddress BroadcastAddress = IPAddress.Broadcast;

        public UdpEasyButton()
        {

        }

        /// <summary>
        /// Any registered handlers for listeners will have their methods called when a message is broadcast on the specified port
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Add a port to listen to
        /// </summary>
        /// <param name="port"></param>
        public void AddPortToListen(int port)
        {
            // Asking for a port that is already listened on does nothing, so each port has at most
            // one client.
            if (!_udps.ContainsKey(port))
            {
                UdpClient udpClient = new UdpClient();
                // ExclusiveAddressUse and ReuseAddress must be set before Bind; setting
                // ExclusiveAddressUse on a bound socket throws. Together they let other sockets on
                // this machine bind the same port.
                udpClient.ExclusiveAddressUse = false;
                udpClient.EnableBroadcast = true;
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, port));

                // If Bind throws, nothing is added to the list and no receive is pending.
                udpClient.BeginReceive(AsyncMessageReceived, udpClient);
                _udps.Add(port, udpClient);
            }
        }

        /// <summary>
        /// Stop listening to a port
        /// </summary>
        /// <param name="port"></param>
        public void RemovePortFromListen(int port)
        {
            if (_udps.ContainsKey(port))
            {
                UdpClient udpClient = _udps[port];
                try
                {
                    // Closing ends the pending BeginReceive, whose callback then fails with
                    // ObjectDisposedException and does not re-arm.
                    udpClient.Close();
                }
                catch (Exception)
                { }
                finally
                {
                    // The entry is removed even if Close throws, so the port can be listened on
                    // again.
                    _udps.Remove(port);
                }
            }
        }

        public void RemoveAllPortsFromListen()
        {
            // Entries are only closed inside the loop. Removing them while enumerating Keys would
            // throw, so the list is cleared afterwards.
            foreach (int port in _udps.Keys)
            {
                try
                {
                    _udps[port].Close();
                }
                catch (Exception)
                { }
            }

            _udps.Clear();
        }


        /// <summary>
        /// Are we listening on a certain port?
        /// </summary>
        /// <param name="port"></param>
        public bool IsListeningOnPort(int port)
        {
            return _udps.ContainsKey(port);
        }

        /// <summary>
        /// Broadcast aString message to a port
        /// </summary>
        /// <param name="message"></param>
        /// <param name="port"></param>
        public void BroadcastMessage(string message, int port)
        {
            BroadcastMessage(Encoding.GetBytes(message), port);
        }

        /// <summary>
        /// Broadcast aString message to a port
        /// </summary>
        /// <param name="message"></param>
        /// <param name="port"></param>
        public void BroadcastMessage(byte[] message, int port)
        {
            try
            {
                // A new client for each send. AsyncSendCallback closes it once the send completes.
                UdpClient udpClient = new UdpClient();
                
                //this is what allows this code to broadcast and receive on the same machine.
                udpClient.EnableBroadcast = true;
                udpClient.ExclusiveAddressUse = false;
                udpClient.MulticastLoopback = false;
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

                // Sending to the broadcast address needs EnableBroadcast set above. Connect fixes
                // the default destination, so BeginSend takes no endpoint.
                udpClient.Connect(BroadcastAddress, port);
                udpClient.BeginSend(message, message.Length, AsyncSendCallback, udpClient);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Sends aString message to the ip address aString
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public void SendMessage(string message, string ipAddress, int port)
        {
            SendMessage(Encoding.GetBytes(message), ipAddress, port);
        }

        /// <summary>
        /// Sends aString message to the ip address aString
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public void SendMessage(string message, IPAddress ipAddress, int port)
        {
            SendMessage(Encoding.GetBytes(message), ipAddress, port);
        }

        /// <summary>
        /// Sends a message to a port at the ip address
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public void SendMessage(byte[] message, string ipAddress, int port)
        {
            // IPAddress.Parse runs outside the try below, so an unparsable address throws to the
            // caller instead of being swallowed.
            SendMessage(message, IPAddress.Parse(ipAddress), port);
        }

        /// <summary>
        /// Sends a message to a port at the ip address
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public void SendMessage(byte[] message, IPAddress ipAddress, int port)
        {
            try
            {
                UdpClient udpClient = new UdpClient();
                
                udpClient.EnableBroadcast = true;
                udpClient.ExclusiveAddressUse = false;
                udpClient.MulticastLoopback = false;
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                
                udpClient.Connect(ipAddress, port);
                udpClient.BeginSend(message, message.Length, AsyncSendCallback, udpClient);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Triggered when we receive asynchronous messages on a port we are listening to
        /// </summary>
        /// <param name="ar"></param>
        private void AsyncMessageReceived(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                try
                {

                    UdpClient udpClient = (UdpClient)ar.AsyncState;
                    IPEndPoint remoteEndPoint = null;

                    // EndReceive fills remoteEndPoint with the sender's address and port.
                    byte[] message = udpClient.EndReceive(ar, ref remoteEndPoint);
                    if (message.Length > 0)
                    {
                        //find out what port this is coming in on these callbacks are really flexible
                        //and can be generic if you wish
                        int port = -1;
                        if (_udps.ContainsValue(udpClient))
                        {
                            port = _udps.Keys[_udps.IndexOfValue(udpClient)];
                        }

                        // Handler exceptions are swallowed here so the BeginReceive below still
                        // runs and the port keeps listening.
                        try
                        {
                            // MessageString is decoded with whatever Encoding is set when the
                            // datagram arrives.
                            FireEventHandler(MessageReceived, remoteEndPoint, new MessageReceivedEventArgs(port, remoteEndPoint.Address, message, Encoding.GetString(message)));
                        }
                        catch
                        { }
                    }

                    //IMPORTANT: this continues to call the AsyncMessageReceived event over and over.  
                    //Thus it is really robust and can listen to ports for eternity.
                    udpClient.BeginReceive(AsyncMessageReceived, udpClient);
                }
                catch (ObjectDisposedException)
                { }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Delivery order: the Windows Forms sync object wins over the WPF one. With neither set,
        /// handlers run on the socket callback thread. Both BeginInvoke paths queue the call
        /// without waiting, so the receive loop does not block on the UI.
        /// </summary>
        protected void FireEventHandler<T>(EventHandler<T> eventToFire, object sender, T args)
            where T : EventArgs
        {
            if (eventToFire != null)
            {
                if (syncObject != null)
                {
                    syncObject.BeginInvoke(eventToFire, new object[] { sender, args });
                }
                else if (WpfSyncObject != null)
                {
                    WpfSyncObject.Dispatcher.BeginInvoke(eventToFire, new object[] { sender, args });
                }
                else
                {
                    eventToFire(sender, args);
                }
            }
        }

        protected void FireEventHandler(EventHandler eventToFire, object sender, EventArgs args)
        {
            if (eventToFire != null)
            {
                if (syncObject != null)
                {
                    syncObject.BeginInvoke(eventToFire, new object[] { sender, args });
                }
                else if (WpfSyncObject != null)
                {
                    WpfSyncObject.Dispatcher.BeginInvoke(eventToFire, new object[] { sender, args });
                }
                else
                {
                    eventToFire(sender, args);
                }
            }
        }


        /// <summary>
        /// Completes and closes the per-send client created by BroadcastMessage or SendMessage.
        /// Failures are swallowed, because no caller is waiting.
        /// </summary>
        private void AsyncSendCallback(IAsyncResult ar)
        {
            try
            {
                UdpClient udpClient = (UdpClient)ar.AsyncState;
                udpClient.EndSend(ar);
                udpClient.Close();

            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Contains the data that will be spat out as part of an event
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        private int _port = 0;
        private IPAddress _senderAddress = null;
        private string _messageString = String.Empty;
        private byte[] _message;

        /// <summary>
        ///The port  the call came in on
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// The ipaddress  of the machine that sent the message
        /// </summary>
        public IPAddress SenderAddress
        {
            get { return _senderAddress; }
            set { _senderAddress = value; }
        }

        /// <summary>
        /// The message as ascii
        /// </summary>
        public string MessageString
        {
            get { return _messageString; }
            set { _messageString = value; }
        }

        /// <summary>
        /// The message as an array of bytes
        /// </summary>
        public byte[] Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// TO create a MessageReceivedEventArgs object you have to call it with all the info it a pretty lightweight class holder
        /// </summary>
        /// <param name="port"></param>
        /// <param name="senderAddress"></param>
        /// <param name="message"></param>
        /// <param name="messageString"></param>
        public MessageReceivedEventArgs(int port, IPAddress senderAddress, byte[] message, string messageString)
        {
            _port = port;
            _senderAddress = senderAddress;
            _messageString = messageString;
            _message = message;
        }
    }
}
