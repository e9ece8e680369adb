using System.Collections.Generic;
using System.ComponentModel;
using System;

using EVTEVO.IO;

namespace EVTEVO.Protocol.Discovery
{
    /// <summary>
    /// This is the data that a client sends in the Data field of a DataStreamMessage
    /// in response to a discovery request, including its IP address
    /// </summary>
    public class IAmHere2Message : MessageTypeBase
    {
        #region Members
        /// <summary>
        /// Starts empty rather than null, so a message built without a name still has a string to
        /// write.
        /// </summary>
        private string name = "";

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    dirty = true;
                }
            }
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
                    dirty = true;
                }
            }
        }

        private Guid deviceType;

        public Guid DeviceType
        {
            get { return deviceType; }
            set
            {
                if (deviceType != value)
                {
                    deviceType = value;
                    dirty = true;
                }
            }
        }

        private bool isPrimaryDevice;

        public bool IsPrimaryDevice
        {
            get { return isPrimaryDevice; }
            set
            {
                if (isPrimaryDevice != value)
                {
                    isPrimaryDevice = value;
                    dirty = true;
                }
            }
        }

        private Guid primaryDeviceID;

        public Guid PrimaryDeviceID
        {
            get { return primaryDeviceID; }
            set
            {
                if (primaryDeviceID != value)
                {
                    primaryDeviceID = value;
                    dirty = true;
                }
            }
        }

        private Guid locationID;

        public Guid LocationID
        {
            get { return locationID; }
            set
            {
                if (locationID != value)
                {
                    locationID = value;
                    dirty = true;
                }
            }
        }

        private string locationName = "";

        public string LocationName
        {
            get { return locationName; }
            set
            {
                if (locationName != value)
                {
                    locationName = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Exposed only as IList. Edits go through the list, and its ListChanged handler marks the
        /// message dirty.
        /// </summary>
        private BindingList<byte> servicesProvided;

        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        /// <summary>
        /// Starts empty, so a message built without an address still writes a string.
        /// </summary>
        private string iPAddress = "";

        public string IPAddress
        {
            get { return iPAddress; }
            set
            {
                if (iPAddress != value)
                {
                    iPAddress = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a IAmHere2Message of the specified message class
        /// </summary>
        public IAmHere2Message(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.IAmHere2)
        {
            // Only this constructor creates the list. The data constructor relies on ParseData to
            // create it.
            servicesProvided = new BindingList<byte>();
            servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
        }

        /// <summary>
        /// Constructs a IAmHere2Message as a result of reading the specified data
        /// </summary>
        public IAmHere2Message(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // Same layout as IAmHereMessage up to the services list, with IPAddress appended last.
            // The reader depends on that order, so IPAddress must stay after the services.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // Name
            stream.Write(name);
            // ID
            stream.Write(iD);
            // DeviceType
            stream.Write(deviceType);
            // IsPrimaryDevice
            stream.Write(isPrimaryDevice);
            // PrimaryDeviceID
            stream.Write(primaryDeviceID);
            // LocationID
            stream.Write(locationID);
            // LocationName
            stream.Write(locationName);

            // ServicesProvided count
            short count = (short)servicesProvided.Count;
            // The count is written as a short, followed by one byte per service.
            stream.Write(count);
            // ServicesProvided
            for (int i = 0; i < count; ++i)
            {
                stream.Write(servicesProvided[i]);
            }

            // IPAddress
            stream.Write(iPAddress);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reset services provided
            servicesProvided = new BindingList<byte>();
            // A fresh list with its handler replaces any earlier one, so repeated parses never
            // accumulate services.
            servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            // Name
            stream.Read(out name);
            // ID
            stream.Read(out iD);
            // DeviceType
            stream.Read(out deviceType);
            // IsPrimaryDevice
            stream.Read(out isPrimaryDevice);
            // PrimaryDeviceID
            stream.Read(out primaryDeviceID);
            // LocationID
            stream.Read(out locationID);
            // LocationName
            stream.Read(out locationName);

            // ServicesProvided count
            short count = 0;
            // This count decides how many service bytes are consumed before the address.
            stream.Read(out count);
            // ServicesProvided
            ServicesProvided.Clear();
            for (int i = 0; i < count; ++i)
            {
                byte service;
                stream.Read(out service);
                ServicesProvided.Add(service);
            }

            // Read last because it follows the variable-length services list. Its position depends
            // on the count read above.
            stream.Read(out iPAddress);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the ListChanged event of the servicesProvided list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void servicesProvided_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to the services list counts as a change to the message.
            dirty = true;
        }

        #endregion
    }

}
