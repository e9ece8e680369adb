/*
 * Database notice carrying one session Guid, passed to its base as service 10, type 4. Only a
 * changed Guid sets the inherited dirty flag. BuildData emits that Guid as the entire payload, and
 * ParseData reads it back in the same way.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    public class SessionUpdatedMessage : MessageTypeBase
    {
        private Guid sessionId;
        public Guid SessionId
        {
            get { return sessionId; }
            set { if (sessionId != value) { sessionId = value; dirty = true; } }
        }

        public SessionUpdatedMessage(Classes messageClass)
            : base(messageClass, 10, 4)
        {
        }

        public SessionUpdatedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            stream.Write(sessionId);
            
            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out sessionId);
        }

    }
}
