/*
 * Routes incoming digital signage messages to typed events: HandleMessage picks the message type,
 * rebuilds an alert or clear message from the raw bytes, and raises the command or event variant
 * depending on the message class.
 */
using System;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DigitalSignage
{
    public class MessageSwitch : MessageSwitchBase, IDigitalSignageClientEvents, IDigitalSignageServerEvents
    {
        public event EventHandler<ProtocolMessageArgs<AlertMessage>> AlertCommandReceived;
        public event EventHandler<ProtocolMessageArgs<AlertMessage>> AlertEventReceived;
        public event EventHandler<ProtocolMessageArgs<ClearMessage>> ClearCommandReceived;
        public event EventHandler<ProtocolMessageArgs<ClearMessage>> ClearEventReceived;

        public virtual void HandleMessage(object sender, Message message)
        {
            // Types other than alert and clear fall through the switch and are ignored.
            switch (message.MessageType)
            {
                case MessageTypes.Alert:
                    // The same decoded instance goes to whichever event fires.
                    AlertMessage alert = new AlertMessage(message.GetMessage());
                    // Command and Event are checked separately; a message of any other class is
                    // decoded but raises nothing.
                    if (message.Class == Classes.Command)
                        FireEvent(AlertCommandReceived, new ProtocolMessageArgs<AlertMessage>(alert), sender);
                    if (message.Class == Classes.Event)
                        FireEvent(AlertEventReceived, new ProtocolMessageArgs<AlertMessage>(alert), sender);
                    break;
                case MessageTypes.Clear:
                    ClearMessage clear = new ClearMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                        FireEvent(ClearCommandReceived, new ProtocolMessageArgs<ClearMessage>(clear), sender);
                    if (message.Class == Classes.Event)
                        FireEvent(ClearEventReceived, new ProtocolMessageArgs<ClearMessage>(clear), sender);
                    break;
            }
        }


    }
}
