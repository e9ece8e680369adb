using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to show a message to the user.
    /// </summary>
    public class ShowMessageMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// Starts empty, so a new message carries a string rather than null. Per the property
        /// summary, sending it empty clears any shown message.
        /// </summary>
        private string message = "";

        /// <summary>
        /// If a media player has the ability to show a message to the user
        /// this will set the message to be shown. An empty string will remove any message.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a ShowMessageMessage of the specified message class
        /// </summary>
        public ShowMessageMessage(Classes messageClass)
            : base(messageClass, 13, 12)
        {
        }

        /// <summary>
        /// Constructs a ShowMessageMessage as a result of reading the specified data
        /// </summary>
        public ShowMessageMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is only the message text.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // message
            stream.Write(message);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reads into the field directly, bypassing the setter and the dirty flag.
            ProtocolStream stream = new ProtocolStream(data);

            // message
            stream.Read(out message);
        }

        #endregion
    }
}
