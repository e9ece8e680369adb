/*
 * Database notice carrying a single Guid, passed to its base as service 10, type 3. The setter
 * sets dirty only when the Guid actually changes. BuildData writes that Guid as the whole payload,
 * and ParseData reads it straight back into the field.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    public class MasterUpdatedMessage : MessageTypeBase
    {
        private Guid masterId;
        public Guid MasterId
        {
            get { return masterId; }
            set { if (masterId != value) { masterId = value; dirty = true; } }
        }

        public MasterUpdatedMessage(Classes messageClass)
            : base(messageClass, 10, 3)
        {
        }

        public MasterUpdatedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            stream.Write(masterId);
            
            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out masterId);
        }

    }
}
