/*
 * Represents a device registration request on the DeviceRegistration service, made up of a device
 * id, a device type id, a registration type string and two byte lists of service codes. Setting a
 * scalar to a new value, or changing either list, sets the base class's dirty flag. BuildData
 * writes the fields through a ProtocolStream and passes the bytes to SetData, while ParseData
 * reads them back from the base data in the same order. The layout is the three scalars, followed
 * by each list as a 16-bit count and that many bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class DeviceRegisterRequestMessage : MessageTypeBase
    {
        /// <summary>
        /// Used when composing a message to send: the service and message type are fixed here, and
        /// both lists are created and hooked to ListChanged, so adding, removing or replacing a
        /// service code sets dirty.
        /// </summary>
        public DeviceRegisterRequestMessage(Classes messageClass)
            : base(messageClass, Services.DeviceRegistration, MessageTypes.DeviceRegisterRequest)
        {
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
            this.servicesAvailable = new BindingList<byte>();
            this.servicesAvailable.ListChanged += new ListChangedEventHandler(servicesAvailable_ListChanged);
        }

        /// <summary>
        /// Used for received bytes; this constructor creates no lists, and on this path they come
        /// into being only in ParseData.
        /// </summary>
        public DeviceRegisterRequestMessage(IList<byte> data)
            : base(data)
        {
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
                    // Only a real change sets dirty; assigning the current value leaves the flag
                    // as it is.
                    base.dirty = true;
                }
            }
        }

        private Guid deviceTypeID;

        public Guid DeviceTypeID
        {
            get { return deviceTypeID; }
            set
            {
                if (deviceTypeID != value)
                {
                    deviceTypeID = value;
                    base.dirty = true;
                }
            }
        }

        private string registrationType = "";

        public string RegistrationType
        {
            get { return registrationType; }
            set
            {
                if (registrationType != value)
                {
                    registrationType = value;
                    base.dirty = true;
                }
            }
        }

        private BindingList<byte> servicesProvided;
        public IList<byte> ServicesProvided
        {
            get { return this.servicesProvided; }
        }

        private BindingList<byte> servicesAvailable;
        public IList<byte> ServicesAvailable
        {
            get { return this.servicesAvailable; }
        }

        protected override void BuildData()
        {
            List<byte> temp = new List<byte>();
            ProtocolStream stream = new ProtocolStream(temp);

            stream.Write(this.iD);
            stream.Write(this.deviceTypeID);
            stream.Write(this.registrationType);
            // For example, services provided {1, 4} and none available are written as count 2,
            // bytes 1 and 4, then count 0.
            Int16 count = (Int16)this.servicesProvided.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(this.servicesProvided[i]);
            }
            Int16 availCount = (Int16)this.servicesAvailable.Count;
            stream.Write(availCount);
            for (int i = 0; i < availCount; i++)
            {
                stream.Write(this.servicesAvailable[i]);
            }

            this.SetData(temp);
        }

        protected override void ParseData()
        {
            // Fresh lists are created and rewired here so the instance works even when it was
            // built from raw data, where the constructor made no lists; the handlers are attached
            // before filling, so each Add below raises ListChanged and sets dirty.
            this.servicesProvided = new BindingList<byte>();
            this.servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
            this.servicesAvailable = new BindingList<byte>();
            this.servicesAvailable.ListChanged += new ListChangedEventHandler(servicesAvailable_ListChanged);

            ProtocolStream stream = new ProtocolStream(this.data);
            stream.Read(out this.iD);
            stream.Read(out this.deviceTypeID);
            stream.Read(out this.registrationType);

            Int16 servicesProvidedCount = 0;
            stream.Read(out servicesProvidedCount);
            this.ServicesProvided.Clear();
            for (int i = 0; i < servicesProvidedCount; i++)
            {
                byte temp;
                stream.Read(out temp);
                this.ServicesProvided.Add(temp);
            }

            Int16 servicesAvailableCount = 0;
            stream.Read(out servicesAvailableCount);
            this.ServicesAvailable.Clear();
            for (int i = 0; i < servicesAvailableCount; ++i)
            {
                byte temp;
                stream.Read(out temp);
                this.ServicesAvailable.Add(temp);
            }
        }

        void servicesProvided_ListChanged(object sender, ListChangedEventArgs e)
        {
            base.dirty = true;
        }

        void servicesAvailable_ListChanged(object sender, ListChangedEventArgs e)
        {
            base.dirty = true;
        }
    }
}
