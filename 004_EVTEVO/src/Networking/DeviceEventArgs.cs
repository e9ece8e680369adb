namespace EVTEVO.Networking
{
    using System;

    using EVTEVO.Protocol.Device;

    /// <summary>
    /// Args sent when a new device has been detected
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceEventArgs"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public DeviceEventArgs(DeviceInfo device)
        {
            // The device is stored as given, and nothing here checks it for null.
            this.Device = device;
        }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public DeviceInfo Device { get; set; }
    }
}
