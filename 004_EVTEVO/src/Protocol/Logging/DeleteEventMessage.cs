/*
 * Logging message naming an event to delete by its Guid, under the DeleteEvent type code. The
 * setter sets dirty only on a change. The payload is just that Guid, written by BuildData and read
 * back by ParseData.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Logging
{
    public class DeleteEventMessage : MessageTypeBase
    {
        private Guid eventDBID;
        public Guid EventDBID
        {
            get { return eventDBID; }
            set { if (eventDBID != value) { eventDBID = value; dirty = true; } }
        }


        public DeleteEventMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Logging.Service.Number, MessageTypes.DeleteEvent)
        {
        }

        public DeleteEventMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            // This is the only field written, unlike Add and Edit, which send a full Event.
            stream.Write(eventDBID);

            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out eventDBID);
        }
    }
}
