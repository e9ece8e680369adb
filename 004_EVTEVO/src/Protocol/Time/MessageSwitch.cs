/*
 * Turns incoming time-service messages into typed events. HandleMessage switches on the message
 * type number, parses the payload into the matching message class, and raises one event chosen by
 * the message class. Types other than 1 and 2, and classes with no matching event, are dropped
 * without error.
 */
using System;

namespace EVTEVO.Protocol.Time
{
    public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, ITimeClientEvents, ITimeServerEvents
    {
        public event EventHandler<ProtocolMessageArgs<RequestTimeMessage>> RequestTimeRequestReceived;
        public event EventHandler<ProtocolMessageArgs<TimeMessage>> TimeResponseReceived;
        public event EventHandler<ProtocolMessageArgs<TimeMessage>> TimeEventReceived;
        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case 1:
                    {
                        // The payload is parsed before the class is checked, so a type-1 message
                        // of any other class is still parsed and then ignored.
                        RequestTimeMessage requestTimeMessage = new RequestTimeMessage(message.GetMessage());

                        if (message.Class == Classes.Request)
                        {
                            FireEvent<ProtocolMessageArgs<RequestTimeMessage>>(RequestTimeRequestReceived,
                                new ProtocolMessageArgs<RequestTimeMessage>(requestTimeMessage), sender);
                        }
                        break;
                    }
                case 2:
                    {
                        TimeMessage timeMessage = new TimeMessage(message.GetMessage());

                        // One parsed TimeMessage serves two events. The Response and Event checks
                        // cannot both be true, so at most one event fires per message.
                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<TimeMessage>>(TimeResponseReceived,
                                new ProtocolMessageArgs<TimeMessage>(timeMessage), sender);
                        }

                        if (message.Class == Classes.Event)
                        {
                            FireEvent<ProtocolMessageArgs<TimeMessage>>(TimeEventReceived,
                                new ProtocolMessageArgs<TimeMessage>(timeMessage), sender);
                        }
                    }
                    break;
            }
        }
    }
}
