/*
 * Defines the 12-byte message header and the payload that follows it, plus the address constants
 * used to fill the header's destination and source bytes. Message keeps the header in a byte array
 * and the payload in a list; Source and Destination live in separate Address objects that are
 * copied into the header each time Header is read, and GetMessage joins header and payload into
 * one byte list. MessageTypeBase adds a dirty flag so subclasses encode their typed fields into
 * the payload lazily, just before the header, payload or full message is read, and decode them
 * once when built from received bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace EVTEVO.Protocol {
    /// <summary>
    /// Byte values for the system part of an address: 0xFF addresses every system and 0 the local
    /// one; Devices and Components follow the same pattern.
    /// </summary>
    public class Systems {
        public const Byte All = 0xFF;
        public const Byte Local = 0;
    }

    public class Devices {
        public const Byte All = 0xFF;
        public const Byte Local = 0;
    }

    public class Components {
        public const Byte All = 0xFF;
        public const Byte EventManager = 0;
    }

    /// <summary>
    /// Each preset fills the address bytes in System, Device, Component order: SystemBroadcast
    /// reaches every device and component on the local system, LocalBroadcast every component on
    /// the local device, and LocalEventManager only component 0 there.
    /// </summary>
    public class Addresses {
        //        System    Device    Component
        public static readonly Address SystemBroadcast = new Address() { System = Systems.Local, Device = Devices.All, Component = Components.All };
        public static readonly Address LocalBroadcast = new Address() { System = Systems.Local, Device = Devices.Local, Component = Components.All };
        public static readonly Address LocalEventManager = new Address() { System = Systems.Local, Device = Devices.Local, Component = Components.EventManager };
    }

    public class Message {
        public const int HeaderLength = 12;

        /// <summary>
        /// Header byte positions: begin byte at 0, destination at 1 to 3, source at 4 to 6, class
        /// at 7, payload length at 8 and 9 with the high byte first, service at 10 and message type
        /// at 11, which is why HeaderLength is 12.
        /// </summary>
        public enum HeaderIndex {
            BeginByte = 0,
            DestSysID = 1, DestDevID, DestCompID,
            SrcSysID, SrcDevID, SrcCompID,
            MsgClass,
            MsgLength1, MsgLength2,
            Service,
            MessageType
        }

        Byte[]              header = new Byte[HeaderLength];
        Address             source = new Address();
        Address             destination = new Address();
        /// <summary>
        /// Payload bytes only, without the header; protected so MessageTypeBase can return it
        /// directly without passing through the base Data property.
        /// </summary>
        protected List<Byte> data;
        Int32 dataLength;
        DateTime timestamp;

        public Address Source {
            get {
                return source;
            }
            set {
                // Stores the result of the value's Clone rather than the caller's object, but the
                // getter hands out the stored Address, so changing its fields changes this
                // message's source.
                source = (Address)value.Clone();
            }
        }

        public Address Destination {
            get {
                return destination;
            }
            set {
                destination = (Address)value.Clone();
            }
        }

        public virtual List<Byte> Data {
            get {
                return data;
            }

            set {
                data = value;
                // The length bytes hold the payload count high byte first: a 300-byte payload
                // gives 0x01 and 0x2C.
                header[(Int32)HeaderIndex.MsgLength1] = (Byte)(data.Count / 0x100);
                header[(Int32)HeaderIndex.MsgLength2] = (Byte)(data.Count % 0x100);
            }
        }

        public virtual Byte[] Header {
            get {
                // Address bytes are refreshed from Source and Destination on every read, so edits
                // to those objects appear in the next header without a separate sync step.
                header[(Int32)HeaderIndex.DestSysID] = Destination.System;
                header[(Int32)HeaderIndex.DestDevID] = Destination.Device;
                header[(Int32)HeaderIndex.DestCompID] = Destination.Component;
                header[(Int32)HeaderIndex.SrcSysID] = Source.System;
                header[(Int32)HeaderIndex.SrcDevID] = Source.Device;
                header[(Int32)HeaderIndex.SrcCompID] = Source.Component;
                return header;
            }
        }

        public Int32 Length {
            get {
                // Goes through the virtual Data getter, so on a MessageTypeBase it can trigger
                // BuildData before counting.
                return header.Length + Data.Count;
            }
        }

        public Classes Class {
            get {
                return (Classes)header[(Int32)HeaderIndex.MsgClass];
            }

            set {
                header[(Int32)HeaderIndex.MsgClass] = (Byte)value;
            }
        }

        public Byte Service {
            get {
                return header[(Int32)HeaderIndex.Service];
            }

            set {
                header[(Int32)HeaderIndex.Service] = value;
            }
        }

        public Byte MessageType {
            get {
                return header[(Int32)HeaderIndex.MessageType];
            }

            set {
                header[(Int32)HeaderIndex.MessageType] = value;
            }
        }

        public DateTime Timestamp {
            get {
                return timestamp;
            }
        }

        /// <summary>
        /// Parses received bytes: null or fewer than 12 bytes throws MessageFormatException; the
        /// first 12 become the header, the rest the payload, and the header's length bytes are kept
        /// as received.
        /// </summary>
        public Message(IList<Byte> data) {
            if (data == null || data.Count < HeaderLength) {
                throw new MessageFormatException();
            }
            header = new Byte[HeaderLength];
            for (Int32 i = 0; i < HeaderLength; i++) {
                header[i] = data[i];
            }

            this.data = new List<byte>();
            for (Int32 i = HeaderLength; i < data.Count; i++) {
                this.data.Add(data[i]);
            }

            // Fills the Address objects created by the field initializers from the header bytes,
            // so Source and Destination reflect what arrived.
            destination.System = header[(Int32)HeaderIndex.DestSysID];
            Destination.Device = header[(Int32)HeaderIndex.DestDevID];
            Destination.Component = header[(Int32)HeaderIndex.DestCompID];
            Source.System = header[(Int32)HeaderIndex.SrcSysID];
            Source.Device = header[(Int32)HeaderIndex.SrcDevID];
            Source.Component = header[(Int32)HeaderIndex.SrcCompID];
        }

        /// <summary>
        /// Builds an empty outgoing message with begin byte 0xFF; service, message type, addresses
        /// and length stay zero until set.
        /// </summary>
        public Message(Classes msgClass) {
            data = new List<Byte>();
            header = new Byte[HeaderLength];
            header[(Int32)HeaderIndex.BeginByte] = 0xFF;
            header[(Int32)HeaderIndex.MsgClass] = (Byte)msgClass;
        }

        public Message(Classes msgClass, Byte service, Byte messageType) {
            data = new List<Byte>();
            header = new Byte[HeaderLength];
            header[(Int32)HeaderIndex.BeginByte] = 0xFF;
            header[(Int32)HeaderIndex.MsgClass] = (Byte)msgClass;
            header[(Int32)HeaderIndex.Service] = service;
            header[(Int32)HeaderIndex.MessageType] = messageType;
        }

        /// <summary>
        /// Reads Header through the virtual property so the address bytes are current; the result
        /// is a new list, so changing it does not alter the message.
        /// </summary>
        public virtual List<Byte> GetMessage() {
            List<Byte> newData = new List<Byte>(Header);
            newData.AddRange(data);
            return newData;
        }

        public Byte[] GetMessageArray() {
            return GetMessage().ToArray();
        }

        /// <summary>
        /// Maps each byte to the char with the same code, one char per byte, header first and
        /// payload after.
        /// </summary>
        public String GetMessageString() {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in Header) {
                sb.Append((Char)b);
            }
            foreach (Byte b in data) {
                sb.Append((Char)b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Prints each byte in hex without zero padding, so 0x0A shows as A, separated by single
        /// spaces; removing the trailing space is possible because the header alone gives 12 bytes.
        /// </summary>
        public override String ToString() {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in GetMessage()) {
                sb.Append(String.Format("{0:X} ", b));
            }
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
    }

    public class MessageFormatException : Exception {
        private static String msg = "Message data is not recognized";

        public MessageFormatException() : base(msg) {
        }

        public MessageFormatException(String message) : base(message) {
        }
    }

    /// <summary>
    /// For received bytes the Message constructor splits header and payload, then ParseData fills
    /// the subclass fields and dirty is cleared; for outgoing messages dirty starts true and
    /// BuildData runs on the first read of Header, Data or GetMessage, and again only after a
    /// setter marks the message dirty.
    /// </summary>
    public abstract class MessageTypeBase : Message {
        protected Boolean dirty;

        public MessageTypeBase(IList<Byte> data)
            : base(data) {
            // Runs before the subclass constructor body, so ParseData may rely only on the payload
            // and on fields set by initializers.
            ParseData();
            dirty = false;
        }

        public MessageTypeBase(Classes msgClass)
            : base(msgClass) {
            dirty = true;
        }

        public MessageTypeBase(Classes msgClass, Byte service, Byte messageType)
            : base(msgClass, service, messageType) {
            dirty = true;
        }

        protected abstract void ParseData();
        protected abstract void BuildData();

        /// <summary>
        /// Builds first so SetData has updated the length bytes before the header is handed out.
        /// </summary>
        public override Byte[] Header {
            get {
                if (dirty) {
                    BuildData();
                    dirty = false;
                }
                return base.Header;
            }
        }

        public override List<Byte> Data {
            get {
                if (dirty) {
                    BuildData();
                    dirty = false;
                }
                return data;
            }
            // Assigning a payload parses it into the fields and clears dirty; the header length
            // bytes are updated through the base setter.
            set {
                base.Data = value;
                ParseData();
                dirty = false;
            }
        }

        /// <summary>
        /// base.GetMessage reads Header again, which finds dirty already cleared and does not
        /// rebuild.
        /// </summary>
        public override List<Byte> GetMessage() {
            if (dirty) {
                BuildData();
                dirty = false;
            }
            return base.GetMessage();
        }

        /// <summary>
        /// Keeps only the low byte of each char, so 'A' becomes 0x41 and any char above 0xFF loses
        /// its high byte.
        /// </summary>
        protected void SetData(String data) {
            List<Byte> msgData = new List<Byte>();
            foreach (Char c in data) {
                msgData.Add((Byte)c);
            }
            base.Data = msgData;
        }

        /// <summary>
        /// Goes to base.Data so the length bytes are updated without the override reparsing the
        /// payload that BuildData just produced.
        /// </summary>
        protected void SetData(List<Byte> data) {
            base.Data = data;
        }
    }

    /// <summary>
    /// This method is used for all of the delicate message classes. It works for
    /// messages that do not send any data.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ProtocolMessageArgs<T> : EventArgs {
        /// <summary>
        /// Wraps any message type for event handlers; the message is fixed at construction and
        /// exposed read-only.
        /// </summary>
        public ProtocolMessageArgs(T msg) {
            this.msg = msg;
        }

        T msg;

        public T Message {
            get {
                return msg;
            }
        }
    }
}
