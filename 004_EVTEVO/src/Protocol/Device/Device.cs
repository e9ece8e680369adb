/*
 * Defines four Device-service message types, each of which keeps typed fields, writes them into
 * its payload with a ProtocolStream in BuildData and reads them back in the same order in
 * ParseData. A message created for sending starts dirty and is encoded the first time its header,
 * data or whole message is read; a message created from received bytes is decoded at once. Every
 * property setter marks the message dirty only when the value actually changes, so reassigning an
 * equal value does not force a rebuild.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Protocol;
namespace EVTEVO.Protocol.Device {
    /// <summary>
    /// Payload layout: the IP address as a length-prefixed string, followed by the port, which
    /// ParseData reads back as 4 bytes.
    /// </summary>
    public class RegisterWithDeviceMessage : MessageTypeBase {
        /// <summary>
        /// Field initializers run before the base constructor calls ParseData, so on a received
        /// message this empty default is replaced by the parsed value and not reset afterwards.
        /// </summary>
        private String iPAddress = "";
        private Int32 port;

        public String IPAddress {
            get {
                return iPAddress;
            }
            set {
                if (iPAddress != value) {
                    iPAddress = value;
                    dirty = true;
                }
            }
        }

        public Int32 Port {
            get {
                return port;
            }

            set {
                if (port != value) {
                    port = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// For outgoing messages: fixes the Device service and message type in the header and
        /// leaves the message dirty, so the payload is built on first access.
        /// </summary>
        public RegisterWithDeviceMessage(Classes messageClass)
            : base(messageClass, Services.Device, MessageTypes.RegisterWithDevice) {
        }

        /// <summary>
        /// For received bytes: the base constructors split header from payload and then call
        /// ParseData, so the fields are already filled when this body runs.
        /// </summary>
        public RegisterWithDeviceMessage(IList<Byte> data)
            : base(data) {
        }

        /// <summary>
        /// Builds into a fresh list and passes it to SetData, which also rewrites the header's two
        /// length bytes; the write order here must stay identical to the read order in ParseData.
        /// </summary>
        protected override void BuildData() {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(iPAddress);
            stream.Write(port);

            SetData(data);
        }

        /// <summary>
        /// Reads from the start of the payload; a string length prefix that points past the end of
        /// the payload makes the stream throw MessageFormatException.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out iPAddress);
            stream.Read(out port);
        }
    }

    /// <summary>
    /// Payload layout: the 16 bytes of the location Guid in ToByteArray order, then the flag, which
    /// ParseData reads as a single byte.
    /// </summary>
    public class RegisterWithLocationMessage : MessageTypeBase {
        private Guid    locationID; // Needed when Registering
        private Boolean initialDevice; // If this device was just installed, then true should be sent.

        public Guid LocationID {
            get {
                return locationID;
            }
            set {
                if (locationID != value) {
                    locationID = value;
                    dirty = true;
                }
            }
        }

        public Boolean InitialDevice {
            get {
                return initialDevice;
            }
            set {
                if (initialDevice != value) {
                    initialDevice = value;
                    dirty = true;
                }
            }
        }

        public RegisterWithLocationMessage(Classes messageClass)
            : base(messageClass, Services.Device, MessageTypes.RegisterWithLocation) {
        }

        public RegisterWithLocationMessage(IList<Byte> data)
            : base(data) {
        }

        /// <summary>
        /// Write order Guid then flag must match ParseData, which consumes 16 bytes and then 1.
        /// </summary>
        protected override void BuildData() {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(locationID);
            stream.Write(initialDevice);

            SetData(data);
        }

        protected override void ParseData() {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out locationID);
            stream.Read(out initialDevice);
        }
    }

    /// <summary>
    /// Same 16-plus-1 byte shape as RegisterWithLocationMessage: the device Guid, then the success
    /// flag.
    /// </summary>
    public class RegistrationStatusMessage : MessageTypeBase {
        private Guid deviceID; // Should only send if successful, or if detected a chang ein the device.
        private Boolean success;

        public Guid DeviceID {
            get {
                return deviceID;
            }
            set {
                if (deviceID != value) {
                    deviceID = value;
                    dirty = true;
                }
            }
        }

        public Boolean Success {
            get {
                return success;
            }
            set {
                if (success != value) {
                    success = value;
                    dirty = true;
                }
            }
        }

        public RegistrationStatusMessage(Classes messageClass)
            : base(messageClass, Services.Device, MessageTypes.RegistrationStatus) {
        }

        public RegistrationStatusMessage(IList<Byte> data)
            : base(data) {
        }

        /// <summary>
        /// Writes DeviceID first and Success second, in the same order ParseData reads them.
        /// </summary>
        protected override void BuildData() {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(deviceID);
            stream.Write(success);

            SetData(data);
        }

        protected override void ParseData() {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out deviceID);
            stream.Read(out success);
        }
    }

    /// <summary>
    /// Payload is only the 16-byte device Guid.
    /// </summary>
    public class UnregisterDeviceMessage : MessageTypeBase {
        private Guid deviceID;
        
        public Guid DeviceID {
            get {
                return deviceID;
            }
            set {
                if (deviceID != value) {
                    deviceID = value;
                    dirty = true;
                }
            }
        }

        public UnregisterDeviceMessage(Classes messageClass)
            : base(messageClass, Services.Device, MessageTypes.UnregisterDevice) {
        }

        public UnregisterDeviceMessage(IList<Byte> data)
            : base(data) {
        }

        protected override void BuildData() {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(deviceID);

            SetData(data);
        }

        protected override void ParseData() {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out deviceID);
        }
    }
}
