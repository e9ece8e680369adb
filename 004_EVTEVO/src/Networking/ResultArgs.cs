namespace EVTEVO.Networking
{
    using System;
    using System.Net.Sockets;

    /// <summary>
    ///  Used to store the results of an async send
    /// </summary>
    public class ResultArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the number of bytes.
        /// </summary>
        /// <value>
        /// The number of bytes.
        /// </value>
        public int NumberOfBytes { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public byte[] Message { get; set; }

        /// <summary>
        /// Gets or sets the error used by async sends
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public SocketError Error { get; set; }
    }
}
