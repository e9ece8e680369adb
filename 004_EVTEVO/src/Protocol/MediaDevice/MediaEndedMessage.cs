using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Sent by the media device with no response expected
    /// if it reaches the end of its playback.
    /// </summary>
    public class MediaEndedMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a MediaEndedMessage of the specified message class
        /// </summary>
        public MediaEndedMessage(Classes messageClass)
            : base(messageClass, 13, 9)
        {
        }

        /// <summary>
        /// Constructs a MediaEndedMessage as a result of reading the specified data
        /// </summary>
        public MediaEndedMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
        }

        #endregion
    }
}
