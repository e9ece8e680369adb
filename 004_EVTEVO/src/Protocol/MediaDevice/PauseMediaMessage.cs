using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to pause plaback
    /// </summary>
    public class PauseMediaMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a PauseMediaMessage of the specified message class
        /// </summary>
        public PauseMediaMessage(Classes messageClass)
            : base(messageClass, 13, 3)
        {
        }

        /// <summary>
        /// Constructs a PauseMediaMessage as a result of reading the specified data
        /// </summary>
        public PauseMediaMessage(IList<byte> data) : base(data) { }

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
