using System.Collections.Generic;
using System;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to seek to a point in time.
    /// </summary>
    public class SeekToTimeStampMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// An unset time is default(DateTime), which is DateTime.MinValue, and it is sent as such.
        /// </summary>
        private DateTime time;
        /// <summary>
        /// Identifies the point in time to seek towards
        /// </summary>
        public DateTime Time
        {
            get { return time; }
            set
            {
                if (time != value)
                {
                    time = value;
                    dirty = true;
                }
            }
        }

        private bool loadAllMedia;
        /// <summary>
        /// If set to true, MediaLoadRequest messages will be sent
        /// for each material in the Recording until all material has been loaded into the
        /// media device, or the play end time has been reached.
        /// </summary>
        public bool LoadAllMedia
        {
            get { return loadAllMedia; }
            set
            {
                // Only a different flag value marks the message dirty.
                if (loadAllMedia != value)
                {
                    loadAllMedia = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a SeekToTimeStampMessage of the specified message class
        /// </summary>
        public SeekToTimeStampMessage(Classes messageClass)
            : base(messageClass, 13, 5)
        {
        }

        /// <summary>
        /// Constructs a SeekToTimeStampMessage as a result of reading the specified data
        /// </summary>
        public SeekToTimeStampMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is Time then the LoadAllMedia flag. Both methods must keep this order.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // time
            stream.Write(time);

            // loadAllMedia
            stream.Write(loadAllMedia);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reads into the fields directly, bypassing the setters and the dirty flag.
            ProtocolStream stream = new ProtocolStream(data);

            // time
            stream.Read(out time);

            // loadAllMedia
            stream.Read(out loadAllMedia);
        }

        #endregion
    }
}
