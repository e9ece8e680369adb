namespace EVTEVO.Networking
{
    using System;

    /// <summary>
    /// Carries the reason a connection ended; it is passed to the server's Disconnected handler.
    /// </summary>
    public class DisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectedEventArgs"/> class.
        /// </summary>
        /// <param name="reason">The reason.</param>
        public DisconnectedEventArgs(DisconnectedReason reason)
        {
            // The reason is set here, and because the property has a setter a handler can change
            // it later.
            this.Reason = reason;
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>
        /// The reason.
        /// </value>
        public DisconnectedReason Reason { get; set; }
    }
}
