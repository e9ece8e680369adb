/*
 * A clear message of the digital signage service with no payload, so building and parsing have
 * nothing to write or read; its class, service number and type are all it carries.
 */
using System.Collections;
using System.Collections.Generic;

namespace EVTEVO.Protocol.DigitalSignage
{
    public class ClearMessage : MessageTypeBase
    {

        #region Construction

        public ClearMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DigitalSignage.Service.Number, MessageTypes.Clear)
        {
        }

        public ClearMessage(IList<byte> data)
            : base(data)
        {
        }

        #endregion

        #region Reading from and writing to a data stream

        protected override void BuildData()
        {
            
        }

        protected override void ParseData()
        {
            
        }

        #endregion

    }
}
