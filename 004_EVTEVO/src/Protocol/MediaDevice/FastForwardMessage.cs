using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to fast forward.
    /// </summary>
    public class FastForwardMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a FastForwardMessage of the specified message class
        /// </summary>
        public FastForwardMessage(Classes messageClass)
            : base(messageClass, 13, 7)
        {
        }

        /// <summary>
        /// Constructs a FastForwardMessage as a result of reading the specified data
        /// </summary>
        public FastForwardMessage(IList<byte> data) : base(data) { }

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
