/*
 * Carries a warning code and a description as the payload of the recording service's Warning
 * message, which MessageSwitch accepts only as an Event. BuildData writes both values through a
 * ProtocolStream into a byte list for SetData, and ParseData reads them back from the inherited
 * data. Setting either property to a different value marks the message dirty.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class WarningMessage : MessageTypeBase
    {
        #region Members
        private short warningCode;

        public short WarningCode
        {
            get { return warningCode; }
            set
            {
                if (warningCode != value)
                {
                    warningCode = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Starts as an empty string, so an outgoing warning whose description was never set
        /// encodes an empty string.
        /// </summary>
        private string warningDescription = "";

        public string WarningDescription
        {
            get { return warningDescription; }
            set
            {
                if (warningDescription != value)
                {
                    warningDescription = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only the class varies here; the service number and the Warning type code are fixed.
        /// </summary>
        public WarningMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.Warning)
        {
        }

        public WarningMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
            List<byte> builder = new List<byte>();
            ProtocolStream stream = new ProtocolStream(builder);

            stream.Write(warningCode);
            stream.Write(warningDescription);

            SetData(builder);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // The fields are read in the order BuildData writes them: the code first, then the
            // description.
            stream.Read(out warningCode);
            stream.Read(out warningDescription);
        }
        #endregion
    }
}
