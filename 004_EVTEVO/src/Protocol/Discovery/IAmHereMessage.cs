using System.Collections.Generic;
using System.ComponentModel;
using System;

using EVTEVO.IO;

namespace EVTEVO.Protocol.Discovery
{
    /// <summary>
    /// This is the data that a client sends in the Data field of a DataStreamMessage
    /// in response to a discovery request
    /// </summary>
    public class IAmHereMessage : MessageTypeBase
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
                // As in every setter here, dirty is set only when the value actually changes.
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
        /// Exposed only as IList. Callers edit the list in place, and its ListChanged handler marks
        /// the message dirty.
        /// </summary>
        private BindingList<byte> servicesProvided;

        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a IAmHereMessage of the specified message class
        /// </summary>
        public IAmHereMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.IAmHere) 
        {
            // Only this constructor creates the list. The data constructor leaves it unset until
            // ParseData builds one.
            servicesProvided = new BindingList<byte>();
            servicesProvided.ListChanged += new ListChangedEventHandler(servicesProvided_ListChanged);
        }

        /// <summary>
        /// Constructs a IAmHereMessage as a result of reading the specified data
        /// </summary>
        public IAmHereMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The field order here is the wire layout. ParseData reads the same fields in the same
            // order with no tags, so adding or moving a field means changing both methods
            // together.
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
            // The count goes out as a short ahead of the entries, one byte per service. Three
            // services write the count 3 followed by three bytes.
            stream.Write(count);
            // ServicesProvided
            for (int i = 0; i < count; ++i)
            {
                stream.Write(servicesProvided[i]);
            }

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
            // A fresh list with its handler attached replaces any earlier one, so a second parse
            // never appends to services left from the first.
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
            // This count decides how many single bytes follow. A count of zero leaves the list
            // empty.
            stream.Read(out count);
            // ServicesProvided
            ServicesProvided.Clear();
            for (int i = 0; i < count; ++i)
            {
                byte service;
                stream.Read(out service);
                ServicesProvided.Add(service);
            }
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
            // Any add, remove or change in the services list counts as a change to the message.
            dirty = true;
        }

        #endregion
    }

}
