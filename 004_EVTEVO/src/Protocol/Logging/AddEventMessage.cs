/*
 * Logging message wrapping a whole Event under the AddEvent type code. The Event writes and reads
 * its own fields as an ICustomType through a ProtocolStream.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Logging
{
    public class AddEventMessage : MessageTypeBase
    {
        private Event @event;
        public Event Event
        {
            get { return @event; }
            // The comparison is by reference, so editing properties of the held Event does not set
            // dirty; only assigning a different object does.
            set { if (@event != value) { @event = value; dirty = true; } }
        }

        public AddEventMessage( Classes messageClass )
            : base(messageClass, EVTEVO.Protocol.Logging.Service.Number, MessageTypes.AddEvent)
        {
            @event = new Event();
        }

        public AddEventMessage(IList<byte> data)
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
            // A new Event is made before reading, so parsed values never overwrite an Event object
            // the caller already holds.
            @event = new Event();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(@event);
        }
    }
}
