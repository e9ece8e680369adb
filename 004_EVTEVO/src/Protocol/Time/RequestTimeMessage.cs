/*
 * A time request message of the time service with no payload; building and parsing do nothing, so
 * its class, service and type are all it carries.
 */
using System.Collections;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Time
{
    public class RequestTimeMessage : MessageTypeBase
    {
        #region Construction

        public RequestTimeMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Time.Service.Number, MessageTypes.RequestTime)
        {
        }

        public RequestTimeMessage(IList<byte> data)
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
