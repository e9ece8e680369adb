/*
 * Logging message carrying a full Event under the EditEvent type code, laid out on the wire the
 * same way as AddEventMessage.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Logging
{
    public class EditEventMessage : MessageTypeBase
    {
        private Event @event;
        public Event Event
        {
            get { return @event; }
            set { if (@event != value) { @event = value; dirty = true; } }
        }

        public EditEventMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Logging.Service.Number, MessageTypes.EditEvent)
        {
            // The builder-side constructor starts with an empty Event, so the Event property is
            // non-null on a new outgoing message.
            @event = new Event();
        }

        public EditEventMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            stream.Write(@event);

            SetData(tempData);
        }
        protected override void ParseData()
        {
            // A fresh Event is created before reading, so the parsed data replaces the reference
            // rather than mutating a shared object.
            @event = new Event();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(@event);
        }
    }
}
