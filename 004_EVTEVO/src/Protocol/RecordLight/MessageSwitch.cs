/*
 * Turns a received protocol Message into a typed message object and raises the matching event,
 * chosen by the pair of numeric MessageType and Class. HandleMessage is the single entry point.
 * Its switch on MessageType picks which message class to build from the payload returned by
 * GetMessage, then class checks pick which event receives it. Raising goes through FireEvent,
 * inherited from MessageSwitchBase, which gets the event, a new ProtocolMessageArgs wrapper and
 * the caller's sender. A message whose type has no case, or whose class the chosen case does not
 * test, is dropped without raising any event.
 */
using System;
using EVTEVO.IO;

namespace EVTEVO.Protocol.RecordLight
{
    /// <summary>
    /// Implements both the client and server event interfaces in one class, so one instance can
    /// feed subscribers on either side. Each of its 34 events is raised by exactly one MessageType
    /// and Class combination in HandleMessage, and no event is shared between two types.
    /// </summary>
    public class MessageSwitch : MessageSwitchBase, IRecordLightClientEvents, IRecordLightServerEvents
    {
        #region IRecordLightClientEvents Members

        /// <summary>
        /// Event names are the message name plus the class that raises them: Event, Command,
        /// Request or Response. For example, EventManagerIPEventReceived fires for type 1 with
        /// Class Event, while EventManagerIPCommandReceived fires for type 1 with Class Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<EventManagerIPMessage>> EventManagerIPEventReceived;

        public event EventHandler<ProtocolMessageArgs<EventManagerIPMessage>> EventManagerIPCommandReceived;

        public event EventHandler<ProtocolMessageArgs<AllowAutoLogControlMessage>> AllowAutoLogControlEventReceived;

        public event EventHandler<ProtocolMessageArgs<AllowAutoLogControlMessage>> AllowAutoLogControlCommandReceived;

        /// <summary>
        /// Status messages, type 3, are only raised in their Event form; no Command, Request or
        /// Response event exists for them here.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightIPMessage>> RecordLightIPResponseReceived;

        /// <summary>
        /// Raised for type 5 with Class Request; the name carries no extra class suffix because
        /// this type has only this one form.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<ConfigurationRequestMessage>> ConfigurationRequestReceived;

        public event EventHandler<ProtocolMessageArgs<FullConfigurationMessage>> FullConfigurationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<FullConfigurationMessage>> FullConfigurationEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightMACMessage>> RecordLightMACResponseReceived;

        /// <summary>
        /// Reboot, type 8, is dispatched only as a Command.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RebootMessage>> RebootCommandReceived;

        public event EventHandler<ProtocolMessageArgs<FindAllRecordLightsMessage>> FindAllRecordLightsRequestReceived;

        public event EventHandler<ProtocolMessageArgs<FindAllRecordLightsMessage>> FindAllRecordLightsResponseReceived;

        public event EventHandler<ProtocolMessageArgs<PingRecordLightMessage>> PingRecordLightRequestReceived;

        public event EventHandler<ProtocolMessageArgs<PingRecordLightMessage>> PingRecordLightResponseReceived;

        public event EventHandler<ProtocolMessageArgs<ActivateBuzzerMessage>> ActivateBuzzerCommandReceived;

        public event EventHandler<ProtocolMessageArgs<ActivateLightMessage>> ActivateLightCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightDeviceIDMessage>> RecordLightDeviceIDResponseReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateEventReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightProgramUpdateMessage>> RecordLightProgramUpdateResponseReceived;

        /// <summary>
        /// The status exchange uses two separate message types rather than one type with two
        /// classes: this event comes from type 15 and the response event below from type 16.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RecordLightStatusRequestMessage>> RecordLightStatusRequestReceived;

        public event EventHandler<ProtocolMessageArgs<RecordLightStatusMessage>> RecordLightStatusResponseReceived;

        /// <summary>
        /// Raised by type 17 with Class Command, the last case in the switch.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<IdentifyOutputMessage>> IdentifyOutputCommandReceived;
        #endregion

        /// <summary>
        /// Dispatches one incoming message, passing the sender argument unchanged to whichever
        /// handler fires. It is virtual, so a subclass can override it, and must call the base
        /// method if it still wants this routing to happen.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            // MessageType is matched against the integer literals 1 through 17. A new message type
            // needs a case here, its own message class and an event before subscribers can receive
            // it.
            switch (message.MessageType)
            {
            case 1:
                // The payload is parsed before the class is checked, so every type 1 message is
                // constructed even when no class branch below matches. If the constructor throws,
                // the exception leaves HandleMessage before any event fires.
                EventManagerIPMessage eventManagerIPMessage = new EventManagerIPMessage(message.GetMessage());

                // The class tests are separate if statements rather than else-if, and each
                // compares Class with a different Classes member. So a type 1 message goes to the
                // Event handlers, the Command handlers or, for any other class, nowhere.
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<EventManagerIPMessage>>(EventManagerIPEventReceived, new ProtocolMessageArgs<EventManagerIPMessage>(eventManagerIPMessage), sender);
                
                // A ProtocolMessageArgs wrapper is created only inside a matching branch, so an
                // unmatched class costs nothing beyond the parsed message.
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<EventManagerIPMessage>>(EventManagerIPCommandReceived, new ProtocolMessageArgs<EventManagerIPMessage>(eventManagerIPMessage), sender);
                
                // C# forbids falling through from one non-empty case section to the next, so each
                // case must end with break.
                break;

            case 2:
                // Type 2 uses the same Event and Command split as type 1; a Request or Response of
                // this type is parsed and then ignored.
                AllowAutoLogControlMessage allowAutoLogControlMessage = new AllowAutoLogControlMessage(message.GetMessage());

                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<AllowAutoLogControlMessage>>(AllowAutoLogControlEventReceived, new ProtocolMessageArgs<AllowAutoLogControlMessage>(allowAutoLogControlMessage), sender);
                
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<AllowAutoLogControlMessage>>(AllowAutoLogControlCommandReceived, new ProtocolMessageArgs<AllowAutoLogControlMessage>(allowAutoLogControlMessage), sender);
                
                break;

            case 3:
                StatusMessage statusMessage = new StatusMessage(message.GetMessage());
                
                // Type 3 is accepted only with Class Event. A status message with Class Command,
                // Request or Response is still built from the payload but raises nothing.
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<StatusMessage>>(StatusEventReceived, new ProtocolMessageArgs<StatusMessage>(statusMessage), sender);
                
                break;

            case 4:
                // Type 4 is one of four types (4, 7, 13 and 14) that map all four classes to
                // separate events. For example, Class Response raises
                // RecordLightIPResponseReceived and Class Request raises
                // RecordLightIPRequestReceived, with the same parsed payload type.
                RecordLightIPMessage recordLightIPMessage = new RecordLightIPMessage(message.GetMessage());

                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<RecordLightIPMessage>>(RecordLightIPCommandReceived, new ProtocolMessageArgs<RecordLightIPMessage>(recordLightIPMessage), sender);
                
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<RecordLightIPMessage>>(RecordLightIPRequestReceived, new ProtocolMessageArgs<RecordLightIPMessage>(recordLightIPMessage), sender);
                
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<RecordLightIPMessage>>(RecordLightIPEventReceived, new ProtocolMessageArgs<RecordLightIPMessage>(recordLightIPMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<RecordLightIPMessage>>(RecordLightIPResponseReceived, new ProtocolMessageArgs<RecordLightIPMessage>(recordLightIPMessage), sender);
                
                break;

            case 5:
                // Type 5 is dispatched only as a Request; every other class is dropped after
                // parsing.
                ConfigurationRequestMessage configurationRequestMessage = new ConfigurationRequestMessage(message.GetMessage());

                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<ConfigurationRequestMessage>>(ConfigurationRequestReceived, new ProtocolMessageArgs<ConfigurationRequestMessage>(configurationRequestMessage), sender);
                
                break;

            case 6:
                // Type 6 handles Command and Event, so one message class serves both directions of
                // a full configuration exchange. Request and Response are ignored.
                FullConfigurationMessage fullConfigurationMessage = new FullConfigurationMessage(message.GetMessage());

                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<FullConfigurationMessage>>(FullConfigurationCommandReceived, new ProtocolMessageArgs<FullConfigurationMessage>(fullConfigurationMessage), sender);
                
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<FullConfigurationMessage>>(FullConfigurationEventReceived, new ProtocolMessageArgs<FullConfigurationMessage>(fullConfigurationMessage), sender);
                
                break;

            case 7:
                // Type 7 follows the same four-way split as type 4, with one event per class.
                RecordLightMACMessage recordLightMACMessage = new RecordLightMACMessage(message.GetMessage());
                
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<RecordLightMACMessage>>(RecordLightMACCommandReceived, new ProtocolMessageArgs<RecordLightMACMessage>(recordLightMACMessage), sender);
                
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<RecordLightMACMessage>>(RecordLightMACRequestReceived, new ProtocolMessageArgs<RecordLightMACMessage>(recordLightMACMessage), sender);
                
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<RecordLightMACMessage>>(RecordLightMACEventReceived, new ProtocolMessageArgs<RecordLightMACMessage>(recordLightMACMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<RecordLightMACMessage>>(RecordLightMACResponseReceived, new ProtocolMessageArgs<RecordLightMACMessage>(recordLightMACMessage), sender);
                
                break;

            case 8:
                // Only Class Command reaches a handler for type 8; other classes are parsed and
                // discarded.
                RebootMessage rebootMessage = new RebootMessage(message.GetMessage());
               
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<RebootMessage>>(RebootCommandReceived, new ProtocolMessageArgs<RebootMessage>(rebootMessage), sender);
                
                break;

            case 9:
                // Type 9 pairs a Request with a Response of the same message class, each going to
                // its own event. This lets the query and the reply be told apart by Class alone.
                FindAllRecordLightsMessage findAllRecordLightsMessage = new FindAllRecordLightsMessage(message.GetMessage());
 
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<FindAllRecordLightsMessage>>(FindAllRecordLightsRequestReceived, new ProtocolMessageArgs<FindAllRecordLightsMessage>(findAllRecordLightsMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<FindAllRecordLightsMessage>>(FindAllRecordLightsResponseReceived, new ProtocolMessageArgs<FindAllRecordLightsMessage>(findAllRecordLightsMessage), sender);
                
                break;

            case 10:
                // Type 10 uses the same Request and Response pairing as type 9.
                PingRecordLightMessage pingRecordLightMessage = new PingRecordLightMessage(message.GetMessage());

                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<PingRecordLightMessage>>(PingRecordLightRequestReceived, new ProtocolMessageArgs<PingRecordLightMessage>(pingRecordLightMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<PingRecordLightMessage>>(PingRecordLightResponseReceived, new ProtocolMessageArgs<PingRecordLightMessage>(pingRecordLightMessage), sender);
                
                break;

            case 11:
                // Type 11 is dispatched only as a Command.
                ActivateBuzzerMessage activateBuzzerMessage = new ActivateBuzzerMessage(message.GetMessage());

                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<ActivateBuzzerMessage>>(ActivateBuzzerCommandReceived, new ProtocolMessageArgs<ActivateBuzzerMessage>(activateBuzzerMessage), sender);
                
                break;

            case 12:
                // Type 12 is also dispatched only as a Command.
                ActivateLightMessage activateLightMessage = new ActivateLightMessage(message.GetMessage());
                
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<ActivateLightMessage>>(ActivateLightCommandReceived, new ProtocolMessageArgs<ActivateLightMessage>(activateLightMessage), sender);
                
                break;

            case 13:
                // Type 13 maps all four classes to separate events, like types 4 and 7.
                RecordLightDeviceIDMessage recordLightDeviceIDMessage = new RecordLightDeviceIDMessage(message.GetMessage());
      
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<RecordLightDeviceIDMessage>>(RecordLightDeviceIDCommandReceived, new ProtocolMessageArgs<RecordLightDeviceIDMessage>(recordLightDeviceIDMessage), sender);
                
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<RecordLightDeviceIDMessage>>(RecordLightDeviceIDRequestReceived, new ProtocolMessageArgs<RecordLightDeviceIDMessage>(recordLightDeviceIDMessage), sender);
                
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<RecordLightDeviceIDMessage>>(RecordLightDeviceIDEventReceived, new ProtocolMessageArgs<RecordLightDeviceIDMessage>(recordLightDeviceIDMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<RecordLightDeviceIDMessage>>(RecordLightDeviceIDResponseReceived, new ProtocolMessageArgs<RecordLightDeviceIDMessage>(recordLightDeviceIDMessage), sender);
                
                break;

            case 14:
                RecordLightProgramUpdateMessage recordLightProgramUpdateMessage = new RecordLightProgramUpdateMessage(message.GetMessage());

                // The checks here run in the order Command, Event, Request, Response, unlike types
                // 4, 7 and 13. Each check tests a different class, so the order does not change
                // which event fires.
                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<RecordLightProgramUpdateMessage>>(RecordLightProgramUpdateCommandReceived, new ProtocolMessageArgs<RecordLightProgramUpdateMessage>(recordLightProgramUpdateMessage), sender);
                
                if (message.Class == Classes.Event)
                    FireEvent<ProtocolMessageArgs<RecordLightProgramUpdateMessage>>(RecordLightProgramUpdateEventReceived, new ProtocolMessageArgs<RecordLightProgramUpdateMessage>(recordLightProgramUpdateMessage), sender);
                
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<RecordLightProgramUpdateMessage>>(RecordLightProgramUpdateRequestReceived, new ProtocolMessageArgs<RecordLightProgramUpdateMessage>(recordLightProgramUpdateMessage), sender);
                
                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<RecordLightProgramUpdateMessage>>(RecordLightProgramUpdateResponseReceived, new ProtocolMessageArgs<RecordLightProgramUpdateMessage>(recordLightProgramUpdateMessage), sender);
                
                break;

            case 15:
                // Type 15 is the status request and is handled only with Class Request. The reply
                // arrives as the separate type 16 below.
                RecordLightStatusRequestMessage recordLightStatusRequestMessage = new RecordLightStatusRequestMessage(message.GetMessage());
                
                if (message.Class == Classes.Request)
                    FireEvent<ProtocolMessageArgs<RecordLightStatusRequestMessage>>(RecordLightStatusRequestReceived, new ProtocolMessageArgs<RecordLightStatusRequestMessage>(recordLightStatusRequestMessage), sender);
                
                break;

            case 16:
                // Type 16 carries the status reply and is raised only for Class Response; any
                // other class is dropped.
                RecordLightStatusMessage recordLightStatusMessage = new RecordLightStatusMessage(message.GetMessage());

                if (message.Class == Classes.Response)
                    FireEvent<ProtocolMessageArgs<RecordLightStatusMessage>>(RecordLightStatusResponseReceived, new ProtocolMessageArgs<RecordLightStatusMessage>(recordLightStatusMessage), sender);
                
                break;

            case 17:
                // Type 17 is dispatched only as a Command.
                IdentifyOutputMessage identifyOutputMessage = new IdentifyOutputMessage(message.GetMessage());

                if (message.Class == Classes.Command)
                    FireEvent<ProtocolMessageArgs<IdentifyOutputMessage>>(IdentifyOutputCommandReceived, new ProtocolMessageArgs<IdentifyOutputMessage>(identifyOutputMessage), sender);
                
                break;

            // Any type with no case, such as 0, a negative value or anything above 17, ends here.
            // GetMessage is never called for it, so its payload is not parsed and no event fires.
            default:
                break;
            }
        }
    }
}
