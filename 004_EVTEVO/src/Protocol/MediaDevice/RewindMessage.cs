using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to rewind.
    /// </summary>
    public class RewindMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a RewindMessage of the specified message class
        /// </summary>
        public RewindMessage(Classes messageClass)
            : base(messageClass, 13, 6)
        {
        }

        /// <summary>
        /// Constructs a RewindMessage as a result of reading the specified data
        /// </summary>
        public RewindMessage(IList<byte> data) : base(data) { }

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
