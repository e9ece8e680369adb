/*
 * Carries an error code and an error text as the payload of the recording service's Error message.
 * BuildData encodes them through a ProtocolStream into a fresh byte list and hands it to SetData;
 * ParseData decodes them back from the inherited data in the same order. Setting either property
 * to a different value marks the message dirty, while setting an equal value leaves the flag as it
 * was.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class ErrorMessage : MessageTypeBase
    {
        #region Members
        private short errorCode;

        public short ErrorCode
        {
            get { return errorCode; }
            set
            {
                if (errorCode != value)
                {
                    errorCode = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Starts as an empty string, so an outgoing message whose text was never set encodes an
        /// empty string.
        /// </summary>
        private string errorText = "";

        public string ErrorText
        {
            get { return errorText; }
            set
            {
                if (errorText != value)
                {
                    errorText = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Used for outgoing messages: the service number and the Error type code are fixed, and
        /// only the class varies.
        /// </summary>
        public ErrorMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.Error)
        {
        }

        public ErrorMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
            List<byte> builder = new List<byte>();
            ProtocolStream stream = new ProtocolStream(builder);

            stream.Write(errorCode);
            stream.Write(errorText);

            SetData(builder);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out errorCode);
            stream.Read(out errorText);
        }
        #endregion
    }
}
