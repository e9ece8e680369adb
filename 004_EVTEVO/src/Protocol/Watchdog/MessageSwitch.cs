/*
 * Turns incoming watchdog messages into typed events. HandleMessage picks a case by the message's
 * type byte, builds the matching typed message from the raw bytes, and raises the matching event
 * only when the message class is the one that type expects. That class is Request for the disable,
 * restart-service and restart-application messages, and Event for the software-fail message.
 * Unknown types, and known types with the wrong class, are dropped without any event.
 */
using System;

using EVTEVO.IO;


namespace EVTEVO.Protocol.Watchdog
{
    public class MessageSwitch :
        MessageSwitchBase,
        IWatchdogClientEvents,
        IWatchdogServerEvents
    {
        /// <summary>
        /// Subscribers receive the parsed message wrapped in ProtocolMessageArgs. The four events
        /// match the four MessageTypes constants one to one.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<DisableWatchdogRequestMessage>>
            DisableWatchdogRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RestartServiceRequestMessage>>
            RestartServiceRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RestartApplicationRequestMessage>>
            RestartApplicationRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SoftwareFailEventMessage>>
            SoftwareFailEventReceived;

        /// <summary>
        /// Being virtual, it can be overridden to add cases. The sender is passed on to FireEvent
        /// as given.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.DisableWatchdogRequest:
                    // The typed message is built before the class check, so it is parsed even when
                    // the class does not match and no event follows.
                    DisableWatchdogRequestMessage disableWatchdogRequestMessage =
                        new DisableWatchdogRequestMessage(message.GetMessage());
                    // A DisableWatchdogRequest that arrives with any class other than Request
                    // falls through to break and is ignored.
                    if (message.Class == Classes.Request)
                    {
                        FireEvent<ProtocolMessageArgs<DisableWatchdogRequestMessage>>(
                            DisableWatchdogRequestReceived,
                            new ProtocolMessageArgs<DisableWatchdogRequestMessage>(disableWatchdogRequestMessage),
                            sender);
                    }
                    break;

                case MessageTypes.RestartServiceRequest:
                    RestartServiceRequestMessage restartServiceRequestMessage =
                        new RestartServiceRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        FireEvent<ProtocolMessageArgs<RestartServiceRequestMessage>>(
                            RestartServiceRequestReceived,
                            new ProtocolMessageArgs<RestartServiceRequestMessage>(restartServiceRequestMessage),
                            sender);
                    }
                    break;

                case MessageTypes.RestartApplicationRequest:
                    RestartApplicationRequestMessage restartApplicationRequestMessage =
                        new RestartApplicationRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        FireEvent<ProtocolMessageArgs<RestartApplicationRequestMessage>>(
                            RestartApplicationRequestReceived,
                            new ProtocolMessageArgs<RestartApplicationRequestMessage>(restartApplicationRequestMessage),
                            sender);
                    }
                    break;

                case MessageTypes.SoftwareFailEvent:
                    SoftwareFailEventMessage softwareFailEventMessage =
                        new SoftwareFailEventMessage(message.GetMessage());
                    // The software-fail case is the only one that expects Classes.Event rather
                    // than Classes.Request.
                    if (message.Class == Classes.Event)
                    {
                        FireEvent<ProtocolMessageArgs<SoftwareFailEventMessage>>(
                            SoftwareFailEventReceived,
                            new ProtocolMessageArgs<SoftwareFailEventMessage>(softwareFailEventMessage),
                            sender);
                    }
                    break;

                // Type bytes outside 1 to 4 reach here and are dropped without any event.
                default:
                    break;
            }
        }
    }
}
