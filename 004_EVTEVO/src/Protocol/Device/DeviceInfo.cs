/*
 * Holds one device's identity, network endpoint, type id and two byte lists of service codes, and
 * converts them to and from an IBasicTypeStream through the ICustomType pair Write and Read. Write
 * emits the six scalar fields in a fixed order, then each list as a 16-bit count followed by that
 * many single bytes. Read consumes the same layout in the same order, so a field added to one
 * method must go at the same position in the other. The constructor creates both lists up front,
 * so the serializers and list properties never start from null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Device
{
    public class DeviceInfo : ICustomType
    {
        public DeviceInfo()
        {
            this.servicesProvided = new BindingList<byte>();
            this.servicesOnline = new BindingList<byte>();
        }

        private Guid iD;

        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value)
                {
                    iD = value;
                }
            }
        }
        private byte deviceAddress;

        public byte DeviceAddress
        {
            get { return deviceAddress; }
            set
            {
                if (deviceAddress != value)
                {
                    deviceAddress = value;
                }
            }
        }

        private bool available;

        public bool Available
        {
            get { return available; }
            set
            {
                if (available != value)
                {
                    available = value;
                }
            }
        }
        private string iP = "";

        public string IP
        {
            get { return iP; }
            set
            {
                if (iP != value)
                {
                    iP = value;
                }
            }
        }
        private short port;

        public short Port
        {
            get { return port; }
            set
            {
                if (port != value)
                {
                    port = value;
                }
            }
        }
        private Guid deviceTypeId;

        public Guid DeviceTypeId
        {
            get { return deviceTypeId; }
            set
            {
                if (deviceTypeId != value)
                {
                    deviceTypeId = value;
                }
            }
        }
        /// <summary>
        /// Exposed only through a get-only IList property, so callers add or remove service codes
        /// on this same instance, and Write serializes whatever it holds at that moment.
        /// </summary>
        private BindingList<byte> servicesProvided;

        public IList<byte> ServicesProvided
        {
            get { return this.servicesProvided; }
        }

        private BindingList<byte> servicesOnline;

        public IList<byte> ServicesOnline
        {
            get { return this.servicesOnline; }
        }


        #region ICustomType Members

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(this.iD);
            stream.Write(this.deviceAddress);
            stream.Write(this.available);
            stream.Write(this.iP);
            stream.Write(this.port);
            stream.Write(this.deviceTypeId);
            // The Int16 count goes ahead of the bytes because the reader needs it to know how many
            // single-byte entries follow; for example, services {3, 7} are written as count 2,
            // then 3, then 7.
            Int16 servicesProvidedCount = (Int16)this.servicesProvided.Count;
            stream.Write(servicesProvidedCount);

            for (int i = 0; i < servicesProvidedCount; i++)
            {
                stream.Write(this.servicesProvided[i]);
            }

            Int16 servicesOnlineCount = (Int16)this.servicesOnline.Count;
            stream.Write(servicesOnlineCount);

            for (int i = 0; i < servicesOnlineCount; ++i)
            {
                stream.Write(this.servicesOnline[i]);
            }

        }

        public void Read(IBasicTypeStream stream)
        {
            // Values are read straight into the backing fields with out, so the property setters
            // are not involved; the order must mirror Write exactly or every later value is taken
            // from the wrong bytes.
            stream.Read(out this.iD);
            stream.Read(out this.deviceAddress);
            stream.Read(out this.available);
            stream.Read(out this.iP);
            stream.Read(out this.port);
            stream.Read(out this.deviceTypeId);

            Int16 servicesProvidedCount = 0;
            stream.Read(out servicesProvidedCount);

            // Cleared before appending, so reading into an existing instance replaces the old
            // service codes instead of adding to them; a count of zero or less leaves the list
            // empty.
            this.ServicesProvided.Clear();
            for (int i = 0; i < servicesProvidedCount; ++i)
            {
                byte temp;
                stream.Read(out temp);
                this.ServicesProvided.Add(temp);
            }

            Int16 servicesOnlineCount = 0;
            stream.Read(out servicesOnlineCount);

            this.ServicesOnline.Clear();
            for (int i = 0; i < servicesOnlineCount; ++i)
            {
                byte temp;
                stream.Read(out temp);
                this.ServicesOnline.Add(temp);
            }
        }

        #endregion
    }
}
