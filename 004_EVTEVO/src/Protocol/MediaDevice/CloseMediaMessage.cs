using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Closes any currently loaded media
    /// </summary>
    public class CloseMediaMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a CloseMediaMessage of the specified message class
        /// </summary>
        public CloseMediaMessage(Classes messageClass)
            : base(messageClass, 13, 8)
        {
        }

        /// <summary>
        /// Constructs a CloseMediaMessage as a result of reading the specified data
        /// </summary>
        public CloseMediaMessage(IList<byte> data) : base(data) { }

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
