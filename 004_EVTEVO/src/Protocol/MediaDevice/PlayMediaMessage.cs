using System.Collections;
using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device to start playing. If Pause was called
    /// then the playback will be resumed
    /// </summary>
    public class PlayMediaMessage : MessageTypeBase
    {
        #region Contructors

        /// <summary>
        /// Constructs a PlayMediaMessage of the specified message class
        /// </summary>
        public PlayMediaMessage(Classes messageClass)
            : base(messageClass, 13, 2)
        {
        }

        /// <summary>
        /// Constructs a PlayMediaMessage as a result of reading the specified data
        /// </summary>
        public PlayMediaMessage(IList<byte> data) : base(data) { }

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
