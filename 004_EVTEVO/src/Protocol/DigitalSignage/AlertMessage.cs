/*
 * An alert message of the digital signage service carrying one text; BuildData serializes the text
 * into a fresh byte list and hands it to the base with SetData, and ParseData reads it back from
 * the inherited data.
 */
using System.Collections;
using System.Collections.Generic;

namespace EVTEVO.Protocol.DigitalSignage
{
    public class AlertMessage : MessageTypeBase
    {

        #region Public properties

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                if (message != value)
                {
                    message = value;
                    // Set only on a real change, so assigning the same text leaves the flag as it
                    // was.
                    dirty = true;
                }
            }
        }

        private string message = "";

        #endregion

        #region Construction

        public AlertMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DigitalSignage.Service.Number, MessageTypes.Alert)
        {
        }

        /// <summary>
        /// Passes received bytes straight to the base constructor.
        /// </summary>
        public AlertMessage(IList<byte> data)
            : base(data)
        {
        }

        #endregion

        #region Reading from and writing to a data stream

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            
            stream.Write(message);
            
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            
            stream.Read(out message);

            
        }

        #endregion
    }
}
