using System.Collections.Generic;
using EVTEVO.IO;

namespace EVTEVO.Protocol.RecordLight
{
    /// <summary>
    /// Carries an address as a single string; the class does not check the format.
    /// </summary>
    public class EventManagerIPMessage : MessageTypeBase
    {
        #region Private Items
        private string iPAddress = "";
        #endregion
        #region Public Items
        public string IPAddress
        {
            get
            {
                return this.iPAddress;
            }
            set
            {
                if (this.iPAddress != value)
                {
                    this.iPAddress = value;
                    // Marks the message for rebuild only when the value actually changes.
                    base.dirty = true;
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor to build a message to send
        /// </summary>
        /// <param name="messageClass">The class of the message being sent</param>
        public EventManagerIPMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.EventManagerIP)
        {
        }
        /// <summary>
        /// Constructor to parse a message that came in.
        /// </summary>
        /// <param name="data">the incoming message</param>
        public EventManagerIPMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            // The payload is just this string, encoded by the protocol stream.
            stream.Write(this.iPAddress);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            IBasicTypeStream _dataStream = new ProtocolStream(data);
            // Any bytes after the string are not read.
            _dataStream.Read(out iPAddress);
        }
    }
    /// <summary>
    /// Payload is a single boolean flag.
    /// </summary>
    public class AllowAutoLogControlMessage : MessageTypeBase
    {
        #region Private Items
        private bool allowControl = false;
        #endregion
        #region Public Items
        public bool AllowControl
        {
            get
            {
                return this.allowControl;
            }
            set
            {
                if (this.allowControl != value)
                {
                    this.allowControl = value;
                    base.dirty = true;
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor to build a message to send
        /// </summary>
        /// <param name="messageClass">The class of the message being sent</param>
        public AllowAutoLogControlMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.AllowAutoLogControl)
        {
        }
        /// <summary>
        /// Constructor to parse a message that came in.
        /// </summary>
        /// <param name="data">the incoming message</param>
        public AllowAutoLogControlMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            stream.Write(this.allowControl);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            IBasicTypeStream _dataStream = new ProtocolStream(data);
            _dataStream.Read(out allowControl);
        }
    }
    /// <summary>
    /// Payload is three flags in a fixed order: recording, private, connected.
    /// </summary>
    public class StatusMessage : MessageTypeBase
    {
        #region Private Items
        private bool isRecording = false;
        private bool isPrivate = false;
        private bool isConnected = false;
        #endregion
        #region Public Items
        public bool IsRecording
        {
            get
            {
                return this.isRecording;
            }
            set
            {
                if (this.isRecording != value)
                {
                    this.isRecording = value;
                    base.dirty = true;
                }
            }
        }
        public bool IsPrivate
        {
            get
            {
                return this.isPrivate;
            }
            set
            {
                if (this.isPrivate != value)
                {
                    this.isPrivate = value;
                    base.dirty = true;
                }
            }
        }
        public bool IsConnected
        {
            get
            {
                return this.isConnected;
            }
            set
            {
                if (this.isConnected != value)
                {
                    this.isConnected = value;
                    base.dirty = true;
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor to build a message to send
        /// </summary>
        /// <param name="messageClass">The class of the message being sent</param>
        public StatusMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.Status)
        {
        }
        /// <summary>
        /// Constructor to parse a message that came in.
        /// </summary>
        /// <param name="data">the incoming message</param>
        public StatusMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            // ParseData reads the flags in this order, so reordering these writes swaps meanings
            // on the receiving side.
            stream.Write(isRecording);
            stream.Write(isPrivate);
            stream.Write(isConnected);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            IBasicTypeStream _dataStream = new ProtocolStream(data);
            // Must match the write order in BuildData.
            _dataStream.Read(out isRecording);
            _dataStream.Read(out isPrivate);
            _dataStream.Read(out isConnected);
        }
    }
}
