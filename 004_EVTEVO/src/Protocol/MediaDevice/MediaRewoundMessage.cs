using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Sent by the media device with no response expected
    /// if it reaches the beginning of its playback.
    /// </summary>
    public class MediaRewoundMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a MediaRewoundMessage of the specified message class
        /// </summary>
        public MediaRewoundMessage(Classes messageClass)
            : base(messageClass, 13, 11)
        {
        }

        /// <summary>
        /// Constructs a MediaRewoundMessage as a result of reading the specified data
        /// </summary>
        public MediaRewoundMessage(IList<byte> data) : base(data) { }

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
