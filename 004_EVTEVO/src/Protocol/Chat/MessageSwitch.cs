/*
 * Turns a raw chat Message into typed events. HandleMessage picks the concrete message class by
 * type code and builds it from the message bytes. It then raises the matching event through the
 * inherited FireEvent, passing the original sender on. Each type is raised for only one message
 * class, and an unknown type code falls through the switch with no event.
 */
using System;
using System.Windows.Forms;
using EVTEVO;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Chat
{
    public class MessageSwitch : MessageSwitchBase, IChatClientEvents, IChatServerEvents
    {
        public event EventHandler<ProtocolMessageArgs<PeopleRequestMessage>> PeopleRequestReceived;
        public event EventHandler<ProtocolMessageArgs<PeopleResponseMessage>> PeopleResponseReceived;
        public event EventHandler<ProtocolMessageArgs<MessageMessage>> MessageEventReceived;

        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.PeopleRequest:
                    // The typed message is built before the class check, so a PeopleRequest
                    // arriving with any class but Request is built and then dropped.
                    PeopleRequestMessage peopleRequestMessage = new PeopleRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request) FireEvent<ProtocolMessageArgs<PeopleRequestMessage>>(PeopleRequestReceived, new ProtocolMessageArgs<PeopleRequestMessage>(peopleRequestMessage), sender);
                    break;
                case MessageTypes.PeopleResponse:
                    PeopleResponseMessage peopleResponseMessage = new PeopleResponseMessage(message.GetMessage());
                    if (message.Class == Classes.Response) FireEvent<ProtocolMessageArgs<PeopleResponseMessage>>(PeopleResponseReceived, new ProtocolMessageArgs<PeopleResponseMessage>(peopleResponseMessage), sender);
                    break;
                case MessageTypes.Message:
                    MessageMessage messageMessage = new MessageMessage(message.GetMessage());
                    // A Message type is raised only with the Event class, unlike the two People
                    // types, which use Request and Response.
                    if (message.Class == Classes.Event) FireEvent<ProtocolMessageArgs<MessageMessage>>(MessageEventReceived, new ProtocolMessageArgs<MessageMessage>(messageMessage), sender);
                    break;
            }
        }
    }
}
