/*
 * Holds the details sent when a device registration is accepted: a registration type string, a
 * device Guid, two byte addresses, and a location Guid and name. Each setter flags the message
 * dirty only on a real change. BuildData writes the six fields in declaration order into a new
 * byte list passed to SetData, and ParseData reads them from the stored data in that same order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class DeviceRegistrationAcceptedMessage : MessageTypeBase
    {
        /// <summary>
        /// Strings start empty rather than null, so a message built without setting them still has
        /// a value to write.
        /// </summary>
        private string registrationType = "";

        public string RegistrationType
        {
            get { return registrationType; }
            set
            {
                // An unchanged value skips the assignment and leaves dirty as it was.
                if (registrationType != value) { registrationType = value; dirty = true; }
            }
        }

        private Guid iD;

        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value) { iD = value; dirty = true; }
            }
        }
        private byte systemAddress;

        public byte SystemAddress
        {
            get { return systemAddress; }
            set
            {
                if (systemAddress != value) { systemAddress = value; dirty = true; }
            }
        }
        private byte deviceAddress;

        public byte DeviceAddress
        {
            get { return deviceAddress; }
            set
            {
                if (deviceAddress != value) { deviceAddress = value; dirty = true; }
            }
        }
        private Guid locationID;

        public Guid LocationID
        {
            get { return locationID; }
            set
            {
                if (locationID != value) { locationID = value; dirty = true; }
            }
        }
        private string locationName = "";

        public string LocationName
        {
            get { return locationName; }
            set
            {
                if (locationName != value) { locationName = value; dirty = true; }
            }
        }


        public DeviceRegistrationAcceptedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.DeviceRegistrationAccepted)
        {
        }

        public DeviceRegistrationAcceptedMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// The write order here (type, ID, system address, device address, location ID, location
        /// name) is the layout ParseData assumes.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(registrationType);
            stream.Write(iD);
            stream.Write(systemAddress);
            stream.Write(deviceAddress);
            stream.Write(locationID);
            stream.Write(locationName);

            SetData(data);
        }

        protected override void ParseData()
        {
            // Reads straight into the backing fields, so parsing does not go through the setters
            // and does not touch dirty.
            ProtocolStream stream = new ProtocolStream(this.data);

            stream.Read(out registrationType);
            stream.Read(out iD);
            stream.Read(out systemAddress);
            stream.Read(out deviceAddress);
            stream.Read(out locationID);
            stream.Read(out locationName);
        }
    }
}
