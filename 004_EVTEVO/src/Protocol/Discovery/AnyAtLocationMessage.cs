using System.Collections;
using System.Collections.Generic;
using System;

namespace EVTEVO.Protocol.Discovery
{

    /// <summary>
    /// This is the data that a service requester sends in the Data field of a DataStreamMessage
    /// to ask the devices at a location to identify themselves.
    /// </summary>
    public class AnyAtLocationMessage : MessageTypeBase
    {
        #region Members
        private Guid locationID;

        /// <summary>
        /// The id of the location where the device is to identify itself
        /// </summary>
        public Guid LocationID
        {
            get { return locationID; }
            set
            {
                // Only a different id marks the message dirty. Assigning the current value again
                // leaves it as it was.
                if (locationID != value)
                {
                    locationID = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a AnyAtLocationMessage of the specified message class
        /// </summary>
        public AnyAtLocationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.AnyAtLocation) { }

        /// <summary>
        /// Constructs a AnyAtLocationMessage as a result of reading the specified data
        /// </summary>
        public AnyAtLocationMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is the location id alone. ParseData must read exactly this one Guid and
            // nothing else.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // LocationID
            stream.Write(locationID);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reads straight into the field and bypasses the setter, so parsing never marks the
            // message dirty.
            ProtocolStream stream = new ProtocolStream(data);

            // LocationID
            stream.Read(out locationID);

        }

        #endregion

    }

}
