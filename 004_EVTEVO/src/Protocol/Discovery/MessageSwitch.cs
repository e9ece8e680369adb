/*
 * Turns raw discovery messages into typed message objects and raises one event per message type
 * for subscribers. HandleMessage switches on the type byte (1–6 from MessageTypes) and rebuilds
 * the payload from message.GetMessage() through that type's byte-list constructor. It then raises
 * the matching event only when the message class fits: Request for AnybodyOutThere and
 * AnyAtLocation, Response for IAmHere and IAmHere2, and Notification for the two identify
 * commands. Other types, or a mismatched class, raise nothing.
 */
using System;
using System.Collections.Generic;

using EVTEVO.IO;

namespace EVTEVO.Protocol.Discovery
{

    /// <summary>
    /// This is a message switch for Discovery messages.
    /// </summary>
    public class MessageSwitch : MessageSwitchBase, IDiscoveryClientEvents, IDiscoveryServerEvents
    {

        #region Events

        /// <summary>
        /// Each event below is raised from HandleMessage for exactly one message type and one
        /// class, with the parsed message wrapped in ProtocolMessageArgs.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<AnybodyOutThereMessage>> AnybodyOutThereRequestReceived;

        public event EventHandler<ProtocolMessageArgs<AnyAtLocationMessage>> AnyAtLocationRequestReceived;

        /// <summary>
        /// IAmHere and IAmHere2 raise separate events, so a listener that needs IAmHere2's trailing
        /// IPAddress must subscribe to IAmHere2ResponseReceived.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<IAmHereMessage>> IAmHereResponseReceived;

        public event EventHandler<ProtocolMessageArgs<IAmHere2Message>> IAmHere2ResponseReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceIdentifyBeginMessage>> DeviceIdentifyBeginCommandReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceIdentifyEndMessage>> DeviceIdentifyEndCommandReceived;

        #endregion

        #region Methods

        /// <summary>
        /// Handles the message.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="message">The message.</param>
        public virtual void HandleMessage(object sender, Message message)
        {
            // No service number is checked here, so only discovery messages should reach this
            // switch. MediaDevice messages reuse type numbers such as 1 and 2.
            switch (message.MessageType)
            {
                case MessageTypes.AnybodyOutThere:
                    {
                        // The payload is parsed before the class check, so parsing happens even
                        // for messages whose class raises no event.
                        AnybodyOutThereMessage packet = new AnybodyOutThereMessage((IList<byte>)message.GetMessage());
                        // Discovery queries are accepted only as requests; a response or
                        // notification of this type is ignored.
                        if (message.Class == Classes.Request)
                        {
                            FireEvent<ProtocolMessageArgs<AnybodyOutThereMessage>>(this.AnybodyOutThereRequestReceived,
                                                                                new ProtocolMessageArgs<AnybodyOutThereMessage>(packet), sender);
                        }
                        break;
                    }
                case MessageTypes.AnyAtLocation:
                    {
                        AnyAtLocationMessage packet = new AnyAtLocationMessage((IList<byte>)message.GetMessage());
                        if (message.Class == Classes.Request)
                        {
                            FireEvent<ProtocolMessageArgs<AnyAtLocationMessage>>(this.AnyAtLocationRequestReceived,
                                                                                new ProtocolMessageArgs<AnyAtLocationMessage>(packet), sender);
                        }
                        break;
                    }
                case MessageTypes.IAmHere:
                    {
                        IAmHereMessage packet = new IAmHereMessage((IList<byte>)message.GetMessage());
                        // Parsing reads the name, the ids, the location, then a short count and
                        // that many service bytes.
                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<IAmHereMessage>>(this.IAmHereResponseReceived,
                                                                                new ProtocolMessageArgs<IAmHereMessage>(packet), sender);
                        }
                        break;
                    }
                case MessageTypes.IAmHere2:
                    {
                        IAmHere2Message packet = new IAmHere2Message((IList<byte>)message.GetMessage());
                        // IAmHere2 has the IAmHere layout plus an IPAddress string at the end, so
                        // it needs its own type and parser.
                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<IAmHere2Message>>(this.IAmHere2ResponseReceived,
                                                                                new ProtocolMessageArgs<IAmHere2Message>(packet), sender);
                        }
                        break;
                    }
                case MessageTypes.DeviceIdentifyBegin:
                    {
                        DeviceIdentifyBeginMessage packet = new DeviceIdentifyBeginMessage((IList<byte>)message.GetMessage());
                        if (message.Class == Classes.Notification)
                        {
                            FireEvent<ProtocolMessageArgs<DeviceIdentifyBeginMessage>>(this.DeviceIdentifyBeginCommandReceived,
                                                                                new ProtocolMessageArgs<DeviceIdentifyBeginMessage>(packet), sender);
                        }
                        break;
                    }
                case MessageTypes.DeviceIdentifyEnd:
                    {
                        DeviceIdentifyEndMessage packet = new DeviceIdentifyEndMessage((IList<byte>)message.GetMessage());
                        // Same rule as DeviceIdentifyBegin: a Request or Response of this type is
                        // parsed and then dropped.
                        if (message.Class == Classes.Notification)
                        {
                            FireEvent<ProtocolMessageArgs<DeviceIdentifyEndMessage>>(this.DeviceIdentifyEndCommandReceived,
                                                                                new ProtocolMessageArgs<DeviceIdentifyEndMessage>(packet), sender);
                        }
                        break;
                    }
            }
        }

        #endregion

    }

}
