/*
 * Describes one registered device as a custom serializable type: identity, address, availability,
 * network endpoint, type Guid and two lists of service bytes. Unlike the message classes it has no
 * dirty flag, so its setters only store changed values. Write and Read take a caller-supplied
 * IBasicTypeStream and walk the fields in one fixed order, so the two methods must be edited
 * together.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class Device : ICustomType
    {
        private Guid iD;

        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value) { iD = value; }
            }
        }
        private byte deviceAddress;

        public byte DeviceAddress
        {
            get { return deviceAddress; }
            set
            {
                if (deviceAddress != value) { deviceAddress = value; }
            }
        }
        private bool available;

        public bool Available
        {
            get { return available; }
            set
            {
                if (available != value) { available = value; }
            }
        }
        private string iP = "";

        public string IP
        {
            get { return iP; }
            set
            {
                if (iP != value) { iP = value; }
            }
        }
        private short port;

        public short Port
        {
            get { return port; }
            set
            {
                if (port != value) { port = value; }
            }
        }
        private Guid deviceTypeId;

        public Guid DeviceTypeId
        {
            get { return deviceTypeId; }
            set
            {
                if (deviceTypeId != value) { deviceTypeId = value; }
            }
        }
        /// <summary>
        /// Exposed only as an IList through a getter, so callers add or remove services in place,
        /// and the list object itself is never replaced.
        /// </summary>
        private BindingList<byte> servicesProvided;

        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }
        private BindingList<byte> servicesOnline;

        public IList<byte> ServicesOnline
        {
            get { return servicesOnline; }
        }


        /// <summary>
        /// Creates both lists up front so that Read and the getters never meet a null list.
        /// </summary>
        public Device()
        {
            servicesProvided = new BindingList<byte>();
            servicesOnline = new BindingList<byte>();
        }

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(iD);
            stream.Write(deviceAddress);
            stream.Write(available);
            stream.Write(iP);
            stream.Write(port);
            stream.Write(deviceTypeId);

            // Each list is written as a short count followed by one byte per entry; for example,
            // services 3 and 5 give count 2, then bytes 3 and 5.
            short servicesProvidedCount = (short)servicesProvided.Count;
            stream.Write(servicesProvidedCount);
            for (int i = 0; i < servicesProvidedCount; i++)
            {
                stream.Write(servicesProvided[i]);
            }

            short servicesOnlineCount = (short)servicesOnline.Count;
            stream.Write(servicesOnlineCount);
            for (int i = 0; i < servicesOnlineCount; i++)
            {
                stream.Write(servicesOnline[i]);
            }
        }

        /// <summary>
        /// Expects exactly the layout Write produces; reading the fields in any other order would
        /// misplace them.
        /// </summary>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out iD);
            stream.Read(out deviceAddress);
            stream.Read(out available);
            stream.Read(out iP);
            stream.Read(out port);
            stream.Read(out deviceTypeId);

            short servicesProvidedCount = 0;
            stream.Read(out servicesProvidedCount);

            // Clearing first makes a repeated Read replace the services rather than append to
            // those already held.
            ServicesProvided.Clear();
            // A count of zero or below runs the loop no times and leaves the list empty.
            for (int i = 0; i < servicesProvidedCount; i++)
            {
                byte tmpServicesProvided;
                stream.Read(out tmpServicesProvided);
                ServicesProvided.Add(tmpServicesProvided);
            }

            short servicesOnlineCount = 0;
            stream.Read(out servicesOnlineCount);

            ServicesOnline.Clear();
            for (int i = 0; i < servicesOnlineCount; i++)
            {
                byte tmpServicesOnline;
                stream.Read(out tmpServicesOnline);
                ServicesOnline.Add(tmpServicesOnline);
            }
        }
    }
}
