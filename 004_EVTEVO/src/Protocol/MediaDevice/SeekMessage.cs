using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to seek to a position.
    /// </summary>
    public class SeekMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// Written as an int ahead of the flag. No range is checked here.
        /// </summary>
        private int position;
        /// <summary>
        /// The location to seek to
        /// </summary>
        public int Position
        {
            get { return position; }
            set
            {
                // Only a different position marks the message dirty.
                if (position != value)
                {
                    position = value;
                    dirty = true;
                }
            }
        }

        private bool startFromBeginningOfFile;
        /// <summary>
        /// Set to true to always seek from the beginning of the file
        /// </summary>
        public bool StartFromBeginningOfFile
        {
            get { return startFromBeginningOfFile; }
            set
            {
                if (startFromBeginningOfFile != value)
                {
                    startFromBeginningOfFile = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a SeekMessage of the specified message class
        /// </summary>
        public SeekMessage(Classes messageClass)
            : base(messageClass, 13, 4)
        {
        }

        /// <summary>
        /// Constructs a SeekMessage as a result of reading the specified data
        /// </summary>
        public SeekMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is Position then the flag. ParseData reads them in this order, and
            // changing only one side would misread both fields.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // position
            stream.Write(position);

            // startFromBeginningOfFile
            stream.Write(startFromBeginningOfFile);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reads into the fields directly, so a parsed message is not marked dirty.
            ProtocolStream stream = new ProtocolStream(data);

            // position
            stream.Read(out position);

            // startFromBeginningOfFile
            stream.Read(out startFromBeginningOfFile);
        }

        #endregion
    }
}
