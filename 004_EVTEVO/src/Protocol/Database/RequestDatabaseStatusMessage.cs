/*
 * Database request with no payload, passed to its base as service 10, type 1. Both serialization
 * methods are empty because there are no fields.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    public class RequestDatabaseStatusMessage : MessageTypeBase
    {
        public RequestDatabaseStatusMessage(Classes messageClass)
            : base(messageClass, 10, 1)
        {
        }

        public RequestDatabaseStatusMessage(IList<byte> data)
            : base(data)
        {
        }
        protected override void BuildData()
        {
        }
        protected override void ParseData()
        {
        }
    }
}
