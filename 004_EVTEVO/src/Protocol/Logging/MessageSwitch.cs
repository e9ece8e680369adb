/*
 * Turns raw logging messages into typed events. HandleMessage builds the concrete Add, Edit or
 * Delete message from the message bytes according to the type code. It then raises the Command or
 * Event variant depending on the message class, passing the original sender to the inherited
 * FireEvent. Each logging type therefore has two events, one per class, and an unknown type code
 * raises nothing.
 */
using System;
using System.Windows.Forms;
using EVTEVO;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Logging
{
    public class MessageSwitch : MessageSwitchBase, ILoggingClientEvents, ILoggingServerEvents
    {
        /// <summary>
        /// Each Command and Event pair shares one argument type; only the message class decides
        /// which of the two is raised.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<AddEventMessage>> AddEventCommandReceived;
        public event EventHandler<ProtocolMessageArgs<AddEventMessage>> AddEventEventReceived;
        public event EventHandler<ProtocolMessageArgs<EditEventMessage>> EditEventCommandReceived;
        public event EventHandler<ProtocolMessageArgs<EditEventMessage>> EditEventEventReceived;
        public event EventHandler<ProtocolMessageArgs<DeleteEventMessage>> DeleteEventCommandReceived;
        public event EventHandler<ProtocolMessageArgs<DeleteEventMessage>> DeleteEventEventReceived;

        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.AddEvent:
                    AddEventMessage addEventMsg = new AddEventMessage(message.GetMessage());
                    // Both checks test the same built message object; a class that is neither
                    // Command nor Event still builds the message but raises no event.
                    if (message.Class == Classes.Command) FireEvent<ProtocolMessageArgs<AddEventMessage>>(AddEventCommandReceived, new ProtocolMessageArgs<AddEventMessage>(addEventMsg), sender);
                    if (message.Class == Classes.Event) FireEvent<ProtocolMessageArgs<AddEventMessage>>(AddEventEventReceived, new ProtocolMessageArgs<AddEventMessage>(addEventMsg), sender);
                    break;
                case MessageTypes.EditEvent:
                    EditEventMessage editEventMsg = new EditEventMessage(message.GetMessage());
                    if (message.Class == Classes.Command) FireEvent<ProtocolMessageArgs<EditEventMessage>>(EditEventCommandReceived, new ProtocolMessageArgs<EditEventMessage>(editEventMsg), sender);
                    if (message.Class == Classes.Event) FireEvent<ProtocolMessageArgs<EditEventMessage>>(EditEventEventReceived, new ProtocolMessageArgs<EditEventMessage>(editEventMsg), sender);
                    break;
                case MessageTypes.DeleteEvent:
                    DeleteEventMessage deleteEventMsg = new DeleteEventMessage(message.GetMessage());
                    if (message.Class == Classes.Command) FireEvent<ProtocolMessageArgs<DeleteEventMessage>>(DeleteEventCommandReceived, new ProtocolMessageArgs<DeleteEventMessage>(deleteEventMsg), sender);
                    if (message.Class == Classes.Event) FireEvent<ProtocolMessageArgs<DeleteEventMessage>>(DeleteEventEventReceived, new ProtocolMessageArgs<DeleteEventMessage>(deleteEventMsg), sender);
                    break;
            }
        }
    }
}
