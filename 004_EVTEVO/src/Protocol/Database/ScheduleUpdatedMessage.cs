/*
 * Database notice carrying one schedule Guid, passed to its base as service 10, type 5. Assigning
 * an equal Guid leaves dirty untouched. The payload is that Guid alone, written by BuildData and
 * read back into the field by ParseData.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    public class ScheduleUpdatedMessage : MessageTypeBase
    {
        private Guid scheduleId;
        public Guid ScheduleId
        {
            get { return scheduleId; }
            set { if (scheduleId != value) { scheduleId = value; dirty = true; } }
        }

        public ScheduleUpdatedMessage(Classes messageClass)
            : base(messageClass, 10, 5)
        {
        }

        public ScheduleUpdatedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            stream.Write(scheduleId);
            
            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out scheduleId);
        }

    }
}
