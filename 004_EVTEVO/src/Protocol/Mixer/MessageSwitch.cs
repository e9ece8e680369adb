/*
 * Routes each Message passed in to a typed event chosen by two keys: its MessageType picks which
 * payload class is built from the raw message, and its Class (Request, Response, Command or Event)
 * picks which of that type's events to raise. HandleMessage is the only method; it raises every
 * event through FireEvent and passes on the same sender it was given. The class holds no state of
 * its own beyond its event subscriptions. A message whose type or class has no matching branch
 * raises nothing.
 */
namespace EVTEVO.Protocol.Mixer
{
    using EVTEVO.IO;
    using System;

    /// <summary>
    /// Implements both IMixerClientEvents and IMixerServerEvents, so one instance can be handed to
    /// code expecting either interface. It raises request, response, command and event
    /// notifications alike, and each subscriber attaches only to the events its role needs.
    /// </summary>
    public class MessageSwitch : MessageSwitchBase, IMixerClientEvents, IMixerServerEvents
    {
        /// <summary>
        /// Events are grouped by message family and named by family plus the class that triggered
        /// them. For example, an AuxiliaryMode message with Class Command raises
        /// AuxiliaryModeCommandReceived, and with Class Event raises AuxiliaryModeEventReceived. A
        /// family has events only for the classes HandleMessage tests for it.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<AuxiliaryModeMessage>> AuxiliaryModeCommandReceived;

        public event EventHandler<ProtocolMessageArgs<AuxiliaryModeMessage>> AuxiliaryModeEventReceived;

        /// <summary>
        /// Request events carry their own request payload type, here AuxiliaryModesRequestMessage.
        /// The Response, Command and Event variants of a family share one payload type, because
        /// HandleMessage builds a single AuxiliaryModesMessage and hands it to whichever of the
        /// three matches.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<AuxiliaryModesRequestMessage>> AuxiliaryModesRequestReceived;

        public event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesResponseReceived;

        public event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesCommandReceived;

        public event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesEventReceived;

        public event EventHandler<ProtocolMessageArgs<CameraFailuresRequestMessage>> CameraFailuresRequestReceived;

        public event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresResponseReceived;

        public event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresCommandReceived;

        public event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresEventReceived;

        public event EventHandler<ProtocolMessageArgs<CameraLockMessage>> CameraLockCommandReceived;

        public event EventHandler<ProtocolMessageArgs<CameraLockMessage>> CameraLockEventReceived;

        public event EventHandler<ProtocolMessageArgs<CamerasRequestMessage>> CamerasRequestReceived;

        public event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasResponseReceived;

        public event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasCommandReceived;

        public event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasEventReceived;

        /// <summary>
        /// All four DataBlob events share DataBlobMessage, including the request one. Unlike the
        /// other families, there is no separate request payload type for DataBlob.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobCommandReceived;

        public event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobRequestReceived;

        public event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobResponseReceived;

        public event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobEventReceived;

        public event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeCommandReceived;

        public event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeEventReceived;

        public event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeResponseReceived;

        public event EventHandler<ProtocolMessageArgs<DateTimeRequestMessage>> DateTimeRequestReceived;

        /// <summary>
        /// No InputFailures command event is declared; this family exposes only request, response
        /// and event notifications.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<InputFailuresRequestMessage>> InputFailuresRequestReceived;

        public event EventHandler<ProtocolMessageArgs<InputFailuresMessage>> InputFailuresResponseReceived;

        public event EventHandler<ProtocolMessageArgs<InputFailuresMessage>> InputFailuresEventReceived;

        public event EventHandler<ProtocolMessageArgs<InputMutesRequestMessage>> InputMutesRequestReceived;

        public event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesResponseReceived;

        public event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesCommandReceived;

        public event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesEventReceived;

        public event EventHandler<ProtocolMessageArgs<InputTitlesRequestMessage>> InputTitlesRequestReceived;

        public event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesResponseReceived;

        public event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesCommandReceived;

        public event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesEventReceived;

        /// <summary>
        /// Connection setup uses two distinct message types, MixerConnectionRequest and
        /// MixerConnectionResponse, each mapped to a single event, rather than one type split by
        /// class.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<MixerConnectionRequestMessage>> MixerConnectionRequestReceived;

        public event EventHandler<ProtocolMessageArgs<MixerConnectionResponseMessage>> MixerConnectionResponseReceived;

        public event EventHandler<ProtocolMessageArgs<MixerInfoRequestMessage>> MixerInfoRequestReceived;

        public event EventHandler<ProtocolMessageArgs<MixerInfoMessage>> MixerInfoResponseReceived;

        public event EventHandler<ProtocolMessageArgs<MixerRebootRequestMessage>> MixerRebootRequestReceived;

        public event EventHandler<ProtocolMessageArgs<MixerRebootResponseMessage>> MixerRebootResponseRequestReceived;

        public event EventHandler<ProtocolMessageArgs<MixerStatusRequestMessage>> MixerStatusRequestReceived;

        public event EventHandler<ProtocolMessageArgs<MixerStatusMessage>> MixerStatusResponseReceived;

        /// <summary>
        /// MixerDisconnected has only an Event variant; a message of that type with any other class
        /// raises nothing.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<MixerDisconnectedMessage>> MixerDisconnectedEventReceived;

        public event EventHandler<ProtocolMessageArgs<SwitchMessage>> SwitchCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SwitchMessage>> SwitchEventReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModeMessage>> SystemModeCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModeMessage>> SystemModeEventReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModesRequestMessage>> SystemModesRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesResponseReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesEventReceived;

        public event EventHandler<ProtocolMessageArgs<SystemTitlesRequestMessage>> SystemTitlesRequestReceived;

        public event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesResponseReceived;

        public event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesCommandReceived;

        public event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesEventReceived;

        /// <summary>
        /// Dispatches one message. sender is not inspected here, only forwarded unchanged into
        /// whichever event is raised, so handlers receive whatever the caller passed. Because the
        /// method is virtual, a subclass can override it to intercept messages and call the base
        /// method to keep this routing. message must be non-null, since its MessageType is read
        /// first with no check.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            // There is no default branch: a MessageType not listed below falls out of the switch,
            // builds no payload and raises no event.
            switch (message.MessageType)
            {
                case MessageTypes.MixerStatusRequest:
                    // The payload is built from message.GetMessage() before the class is checked,
                    // so it is parsed even when no event ends up firing. If a payload constructor
                    // throws on malformed data, nothing here catches it and the exception
                    // propagates to the caller of HandleMessage.
                    var mixerStatusRequestMessage = new MixerStatusRequestMessage(message.GetMessage());
                    // A MixerStatusRequest raises an event only when its class is Request; with
                    // any other class it is parsed and then dropped.
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(MixerStatusRequestReceived, new ProtocolMessageArgs<MixerStatusRequestMessage>(mixerStatusRequestMessage), sender);
                    }

                    break;
                case MessageTypes.MixerStatus:
                    // The status reply is its own message type, MixerStatus, and is surfaced only
                    // when its class is Response.
                    var mixerStatusMessage = new MixerStatusMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(MixerStatusResponseReceived, new ProtocolMessageArgs<MixerStatusMessage>(mixerStatusMessage), sender);
                    }

                    break;
                case MessageTypes.MixerDisconnected:
                    var mixerDisconnected = new MixerDisconnectedMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(MixerDisconnectedEventReceived, new ProtocolMessageArgs<MixerDisconnectedMessage>(mixerDisconnected), sender);
                    }

                    break;
                case MessageTypes.SystemMode:
                    // The class tests below are separate ifs, not else-if, but each compares Class
                    // against a different value, so for a given class at most one matches.
                    // Example: a SystemMode message with Class Event fails the Command test,
                    // passes the Event test, and raises only SystemModeEventReceived.
                    var systemMode = new SystemModeMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(SystemModeCommandReceived, new ProtocolMessageArgs<SystemModeMessage>(systemMode), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(SystemModeEventReceived, new ProtocolMessageArgs<SystemModeMessage>(systemMode), sender);
                    }

                    break;
                case MessageTypes.CameraLock:
                    // CameraLock uses the same Command/Event split as SystemMode; a CameraLock
                    // message with class Request or Response raises nothing.
                    var cameraLock = new CameraLockMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(CameraLockCommandReceived, new ProtocolMessageArgs<CameraLockMessage>(cameraLock), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(CameraLockEventReceived, new ProtocolMessageArgs<CameraLockMessage>(cameraLock), sender);
                    }

                    break;
                case MessageTypes.Switch:
                    // Switch messages are routed the same way: Command goes to
                    // SwitchCommandReceived, Event goes to SwitchEventReceived, and any other
                    // class is ignored.
                    var switchMessage = new SwitchMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(SwitchCommandReceived, new ProtocolMessageArgs<SwitchMessage>(switchMessage), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(SwitchEventReceived, new ProtocolMessageArgs<SwitchMessage>(switchMessage), sender);
                    }

                    break;
                case MessageTypes.SystemTitlesRequest:
                    // Requests for system titles are a separate message type from the titles
                    // themselves, so they get their own payload class and event.
                    var systemTitlesRequest = new SystemTitlesRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(SystemTitlesRequestReceived, new ProtocolMessageArgs<SystemTitlesRequestMessage>(systemTitlesRequest), sender);
                    }

                    break;
                case MessageTypes.SystemTitles:
                    // One parsed SystemTitlesMessage is shared by three possible events. Example:
                    // Class Command fails the Response test, passes the Command test and raises
                    // SystemTitlesCommandReceived, then fails the Event test, so exactly one event
                    // fires. A Request-class SystemTitles message reaches no branch.
                    var systemTitles = new SystemTitlesMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(SystemTitlesResponseReceived, new ProtocolMessageArgs<SystemTitlesMessage>(systemTitles), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(SystemTitlesCommandReceived, new ProtocolMessageArgs<SystemTitlesMessage>(systemTitles), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(SystemTitlesEventReceived, new ProtocolMessageArgs<SystemTitlesMessage>(systemTitles), sender);
                    }

                    break;
                case MessageTypes.InputTitlesRequest:
                    var inputTitlesRequest = new InputTitlesRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(InputTitlesRequestReceived, new ProtocolMessageArgs<InputTitlesRequestMessage>(inputTitlesRequest), sender);
                    }

                    break;
                case MessageTypes.InputTitles:
                    // InputTitles mirrors SystemTitles: one InputTitlesMessage is routed to the
                    // Response, Command or Event handler depending on its class.
                    var inputTitles = new InputTitlesMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(InputTitlesResponseReceived, new ProtocolMessageArgs<InputTitlesMessage>(inputTitles), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(InputTitlesCommandReceived, new ProtocolMessageArgs<InputTitlesMessage>(inputTitles), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(InputTitlesEventReceived, new ProtocolMessageArgs<InputTitlesMessage>(inputTitles), sender);
                    }

                    break;
                case MessageTypes.DateTimeRequest:
                    // Only a DateTimeRequest with class Request raises DateTimeRequestReceived.
                    var dateTimeRequest = new DateTimeRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(DateTimeRequestReceived, new ProtocolMessageArgs<DateTimeRequestMessage>(dateTimeRequest), sender);
                    }

                    break;
                case MessageTypes.DateTime:
                    // DateTime is tested for Command, then Event, then Response. The order does
                    // not change the outcome because the three values are distinct. A
                    // Request-class DateTime message raises nothing; requests travel as the
                    // separate DateTimeRequest type above.
                    var dateTime = new DateTimeMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(DateTimeCommandReceived, new ProtocolMessageArgs<DateTimeMessage>(dateTime), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(DateTimeEventReceived, new ProtocolMessageArgs<DateTimeMessage>(dateTime), sender);
                    }

                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(DateTimeResponseReceived, new ProtocolMessageArgs<DateTimeMessage>(dateTime), sender);
                    }

                    break;
                case MessageTypes.SystemModesRequest:
                    var systemModesRequest = new SystemModesRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(SystemModesRequestReceived, new ProtocolMessageArgs<SystemModesRequestMessage>(systemModesRequest), sender);
                    }

                    break;
                case MessageTypes.SystemModes:
                    // SystemModes follows the three-way Response/Command/Event pattern, sharing
                    // one SystemModesMessage across its events.
                    var systemModes = new SystemModesMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(SystemModesResponseReceived, new ProtocolMessageArgs<SystemModesMessage>(systemModes), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(SystemModesCommandReceived, new ProtocolMessageArgs<SystemModesMessage>(systemModes), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(SystemModesEventReceived, new ProtocolMessageArgs<SystemModesMessage>(systemModes), sender);
                    }

                    break;
                case MessageTypes.CamerasRequest:
                    // Like the other request types, a CamerasRequest fires only for class Request
                    // and carries its own CamerasRequestMessage payload.
                    var camerasRequest = new CamerasRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(CamerasRequestReceived, new ProtocolMessageArgs<CamerasRequestMessage>(camerasRequest), sender);
                    }

                    break;
                case MessageTypes.Cameras:
                    // A Cameras message reaches CamerasResponseReceived, CamerasCommandReceived or
                    // CamerasEventReceived according to its class.
                    var cameras = new CamerasMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(CamerasResponseReceived, new ProtocolMessageArgs<CamerasMessage>(cameras), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(CamerasCommandReceived, new ProtocolMessageArgs<CamerasMessage>(cameras), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(CamerasEventReceived, new ProtocolMessageArgs<CamerasMessage>(cameras), sender);
                    }

                    break;
                case MessageTypes.InputMutesRequest:
                    var inputMutesRequest = new InputMutesRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(InputMutesRequestReceived, new ProtocolMessageArgs<InputMutesRequestMessage>(inputMutesRequest), sender);
                    }

                    break;
                case MessageTypes.InputMutes:
                    // InputMutes uses the same three-way routing, so any Response, Command or
                    // Event update of input mutes reaches exactly one event.
                    var inputMutes = new InputMutesMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(InputMutesResponseReceived, new ProtocolMessageArgs<InputMutesMessage>(inputMutes), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(InputMutesCommandReceived, new ProtocolMessageArgs<InputMutesMessage>(inputMutes), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(InputMutesEventReceived, new ProtocolMessageArgs<InputMutesMessage>(inputMutes), sender);
                    }

                    break;
                case MessageTypes.InputFailuresRequest:
                    var inputFailuresRequest = new InputFailuresRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(InputFailuresRequestReceived, new ProtocolMessageArgs<InputFailuresRequestMessage>(inputFailuresRequest), sender);
                    }

                    break;
                case MessageTypes.InputFailures:
                    // Only Response and Event are tested here. A Command-class InputFailures
                    // message is still parsed but reaches no branch, unlike CameraFailures below,
                    // which also accepts Command.
                    var inputFailures = new InputFailuresMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(InputFailuresResponseReceived, new ProtocolMessageArgs<InputFailuresMessage>(inputFailures), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(InputFailuresEventReceived, new ProtocolMessageArgs<InputFailuresMessage>(inputFailures), sender);
                    }

                    break;
                case MessageTypes.CameraFailuresRequest:
                    var cameraFailuresRequest = new CameraFailuresRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(CameraFailuresRequestReceived, new ProtocolMessageArgs<CameraFailuresRequestMessage>(cameraFailuresRequest), sender);
                    }

                    break;
                case MessageTypes.CameraFailures:
                    // CameraFailures accepts all three non-request classes, Response, Command and
                    // Event, each with its own event.
                    var cameraFailures = new CameraFailuresMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(CameraFailuresResponseReceived, new ProtocolMessageArgs<CameraFailuresMessage>(cameraFailures), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(CameraFailuresCommandReceived, new ProtocolMessageArgs<CameraFailuresMessage>(cameraFailures), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(CameraFailuresEventReceived, new ProtocolMessageArgs<CameraFailuresMessage>(cameraFailures), sender);
                    }

                    break;
                case MessageTypes.AuxiliaryMode:
                    // AuxiliaryMode has a two-way Command/Event split like SystemMode and
                    // CameraLock; its Request and Response forms raise nothing.
                    var auxiliaryMode = new AuxiliaryModeMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(AuxiliaryModeCommandReceived, new ProtocolMessageArgs<AuxiliaryModeMessage>(auxiliaryMode), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(AuxiliaryModeEventReceived, new ProtocolMessageArgs<AuxiliaryModeMessage>(auxiliaryMode), sender);
                    }

                    break;
                case MessageTypes.AuxiliaryModesRequest:
                    var auxiliaryModesRequest = new AuxiliaryModesRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(AuxiliaryModesRequestReceived, new ProtocolMessageArgs<AuxiliaryModesRequestMessage>(auxiliaryModesRequest), sender);
                    }

                    break;
                case MessageTypes.AuxiliaryModes:
                    // AuxiliaryModes uses three-way routing with a single shared
                    // AuxiliaryModesMessage; Example: Class Response passes the first test and
                    // raises AuxiliaryModesResponseReceived only.
                    var auxiliaryModes = new AuxiliaryModesMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(AuxiliaryModesResponseReceived, new ProtocolMessageArgs<AuxiliaryModesMessage>(auxiliaryModes), sender);
                    }

                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(AuxiliaryModesCommandReceived, new ProtocolMessageArgs<AuxiliaryModesMessage>(auxiliaryModes), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(AuxiliaryModesEventReceived, new ProtocolMessageArgs<AuxiliaryModesMessage>(auxiliaryModes), sender);
                    }

                    break;
                case MessageTypes.MixerInfoRequest:
                    var mixerInfoRequest = new MixerInfoRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(MixerInfoRequestReceived, new ProtocolMessageArgs<MixerInfoRequestMessage>(mixerInfoRequest), sender);
                    }

                    break;
                case MessageTypes.MixerInfo:
                    // MixerInfo is surfaced only as a Response; there is no Command or Event route
                    // for it.
                    var mixerInfo = new MixerInfoMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(MixerInfoResponseReceived, new ProtocolMessageArgs<MixerInfoMessage>(mixerInfo), sender);
                    }

                    break;
                case MessageTypes.MixerRebootRequest:
                    // A MixerRebootRequest raises MixerRebootRequestReceived only when its class
                    // is Request.
                    var mixerRebootRequest = new MixerRebootRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(MixerRebootRequestReceived, new ProtocolMessageArgs<MixerRebootRequestMessage>(mixerRebootRequest), sender);
                    }

                    break;
                case MessageTypes.MixerRebootResponse:
                    var mixerRebootResponse = new MixerRebootResponseMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(MixerRebootResponseRequestReceived, new ProtocolMessageArgs<MixerRebootResponseMessage>(mixerRebootResponse), sender);
                    }

                    break;
                case MessageTypes.DataBlob:

                    // DataBlob is the only type tested against all four classes, so one
                    // DataBlobMessage reaches exactly one of four events. Example: Class Request
                    // fails the Command test, passes the Request test and raises
                    // DataBlobRequestReceived, then fails the Response and Event tests.
                    var dataBlob = new DataBlobMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                    {
                        this.FireEvent(DataBlobCommandReceived, new ProtocolMessageArgs<DataBlobMessage>(dataBlob), sender);
                    }

                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(DataBlobRequestReceived, new ProtocolMessageArgs<DataBlobMessage>(dataBlob), sender);
                    }

                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(DataBlobResponseReceived, new ProtocolMessageArgs<DataBlobMessage>(dataBlob), sender);
                    }

                    if (message.Class == Classes.Event)
                    {
                        this.FireEvent(DataBlobEventReceived, new ProtocolMessageArgs<DataBlobMessage>(dataBlob), sender);
                    }

                    break;
                case MessageTypes.MixerConnectionRequest:
                    // A MixerConnectionRequest raises its event only as a Request; any other class
                    // is parsed and dropped.
                    var connectionRequest = new MixerConnectionRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                    {
                        this.FireEvent(MixerConnectionRequestReceived, new ProtocolMessageArgs<MixerConnectionRequestMessage>(connectionRequest), sender);
                    }

                    break;
                case MessageTypes.MixerConnectionResponse:
                    // A MixerConnectionResponse raises its event only as a Response.
                    var connectionResponse = new MixerConnectionResponseMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                    {
                        this.FireEvent(MixerConnectionResponseReceived, new ProtocolMessageArgs<MixerConnectionResponseMessage>(connectionResponse), sender);
                    }

                    break;
            }
        }
    }
}
