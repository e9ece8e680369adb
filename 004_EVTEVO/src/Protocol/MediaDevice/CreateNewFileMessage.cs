using System.Collections.Generic;
using System;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Message sent only to DVD record devices
    /// </summary>
    public class CreateNewFileMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// Left unset, this is DateTime.MinValue, and that value is written as is.
        /// </summary>
        private DateTime start;

        /// <summary>
        /// The time the video file was just closed
        /// </summary>
        public DateTime Start
        {
            get { return start; }
            set
            {
                if (start != value)
                {
                    start = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Lets the receiver match this file to one of several sessions being recorded at once.
        /// </summary>
        private Guid sessionId;

        /// <summary>
        /// Sent in case more than one session is being record.
        /// This allows the indexing server to know which session id it is communicating with.
        /// </summary>
        public Guid SessionId
        {
            get { return sessionId; }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a CreateNewFileMessage of the specified message class
        /// </summary>
        public CreateNewFileMessage(Classes messageClass)
            : base(messageClass, 13, 13)
        {
        }

        /// <summary>
        /// Constructs a CreateNewFileMessage as a result of reading the specified data
        /// </summary>
        public CreateNewFileMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is Start then SessionId. ParseData reads them in the same order.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // start
            stream.Write(start);

            // sessionId
            stream.Write(sessionId);
            
            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reads into the fields directly, so parsing does not mark the message dirty.
            ProtocolStream stream = new ProtocolStream(data);

            // start
            stream.Read(out start);

            // sessionId
            stream.Read(out sessionId);
        }

        #endregion
    }
}
