/*
 * Routes incoming device-registration messages to typed events. HandleMessage picks a case by the
 * message type byte, rebuilds the matching message class from the raw bytes, and raises the event
 * tied to that type and its expected message class, passing the original sender along through
 * FireEvent. The class implements both the client and the server event interfaces, so one instance
 * can serve either side, and subscribers choose which events to handle. A message whose class does
 * not match the expected one, or whose type byte is unknown, produces no event.
 */
using System;
using EVTEVO.Protocol;
using EVTEVO.Protocol.DeviceRegistration;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class MessageSwitch : MessageSwitchBase, IDeviceRegistrationClientEvents, IDeviceRegistrationServerEvents
    {
        #region Class Events
        /// <summary>
        /// There is one event for each type and class pair, and ConnectToPrimary has two, for its
        /// Response and its Event forms.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<DeviceRegisterRequestMessage>> DeviceRegisterRequestReceived;
        public event EventHandler<ProtocolMessageArgs<DeviceRegistrationAcceptedMessage>> DeviceRegistrationAcceptedResponseReceived;
        public event EventHandler<ProtocolMessageArgs<ConnectToPrimaryMessage>> ConnectToPrimaryResponseReceived;
        public event EventHandler<ProtocolMessageArgs<ConnectToPrimaryMessage>> ConnectToPrimaryEventReceived;
        public event EventHandler<ProtocolMessageArgs<BecomeNewPrimaryMessage>> BecomeNewPrimaryCommandReceived;
        public event EventHandler<ProtocolMessageArgs<DeviceUnregisterRequestMessage>> DeviceUnregisterRequestReceived;
        public event EventHandler<ProtocolMessageArgs<DeviceUnregisterSuccessMessage>> DeviceUnregisterSuccessResponseReceived;
        public event EventHandler<ProtocolMessageArgs<ServicesAvailableUpdatedMessage>> ServicesAvailableUpdatedEventReceived;
        public event EventHandler<ProtocolMessageArgs<DeviceRegistrationDeniedMessage>> DeviceRegistrationDeniedResponseReceived;
        #endregion

        #region Class Handlers
        /// <summary>
        /// Virtual so that a subclass can override dispatch. Each case builds its typed message
        /// before checking the class, then fires only for the class it lists.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            // MessageType is matched against the byte constants in MessageTypes; for example, a
            // value of 3 lands in the ConnectToPrimary case.
            switch (message.MessageType)
            {
                case MessageTypes.DeviceRegisterRequest:
                    DeviceRegisterRequestMessage DeviceRegisterRequestObject = new DeviceRegisterRequestMessage(message.GetMessage());
                    // Register requests are raised only when they arrive as Request class
                    // messages, and the same holds for unregister requests below.
                    if (message.Class == Classes.Request)
                        FireEvent(DeviceRegisterRequestReceived, new ProtocolMessageArgs<DeviceRegisterRequestMessage>(DeviceRegisterRequestObject), sender);
                    break;
                case MessageTypes.DeviceRegistrationAccepted:
                    DeviceRegistrationAcceptedMessage DeviceRegistrationAcceptedObject = new DeviceRegistrationAcceptedMessage(message.GetMessage());
                    // Accepted, denied and unregister-success replies fire only as Response class
                    // messages.
                    if (message.Class == Classes.Response)
                        FireEvent(DeviceRegistrationAcceptedResponseReceived, new ProtocolMessageArgs<DeviceRegistrationAcceptedMessage>(DeviceRegistrationAcceptedObject), sender);
                    break;
                case MessageTypes.ConnectToPrimary:
                    ConnectToPrimaryMessage ConnectToPrimaryObject = new ConnectToPrimaryMessage(message.GetMessage());
                    // This is the only type with two outcomes: a Response goes to
                    // ConnectToPrimaryResponseReceived and an Event goes to
                    // ConnectToPrimaryEventReceived, while any other class is ignored.
                    if (message.Class == Classes.Response)
                        FireEvent(ConnectToPrimaryResponseReceived, new ProtocolMessageArgs<ConnectToPrimaryMessage>(ConnectToPrimaryObject), sender);
                    else if (message.Class == Classes.Event)
                        FireEvent(ConnectToPrimaryEventReceived, new ProtocolMessageArgs<ConnectToPrimaryMessage>(ConnectToPrimaryObject), sender);
                    break;
                case MessageTypes.BecomeNewPrimary:
                    BecomeNewPrimaryMessage BecomeNewPrimaryObject = new BecomeNewPrimaryMessage(message.GetMessage());
                    // BecomeNewPrimary is raised only when it arrives as a Command.
                    if (message.Class == Classes.Command)
                        FireEvent(BecomeNewPrimaryCommandReceived, new ProtocolMessageArgs<BecomeNewPrimaryMessage>(BecomeNewPrimaryObject), sender);
                    break;
                case MessageTypes.DeviceUnregisterRequest:
                    DeviceUnregisterRequestMessage DeviceUnregisterRequestObject = new DeviceUnregisterRequestMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                        FireEvent(DeviceUnregisterRequestReceived, new ProtocolMessageArgs<DeviceUnregisterRequestMessage>(DeviceUnregisterRequestObject), sender);
                    break;
                case MessageTypes.DeviceUnregisterSuccess:
                    DeviceUnregisterSuccessMessage DeviceUnregisterSuccessObject = new DeviceUnregisterSuccessMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                        FireEvent(DeviceUnregisterSuccessResponseReceived, new ProtocolMessageArgs<DeviceUnregisterSuccessMessage>(DeviceUnregisterSuccessObject), sender);
                    break;
                case MessageTypes.ServicesAvailableUpdated:
                    ServicesAvailableUpdatedMessage ServicesAvailableUpdatedObject = new ServicesAvailableUpdatedMessage(message.GetMessage());
                    // Service updates are raised only when they are sent as Event class messages.
                    if (message.Class == Classes.Event)
                        FireEvent(ServicesAvailableUpdatedEventReceived, new ProtocolMessageArgs<ServicesAvailableUpdatedMessage>(ServicesAvailableUpdatedObject), sender);
                    break;
                case MessageTypes.DeviceRegistrationDenied:
                    DeviceRegistrationDeniedMessage DeviceRegistrationDeniedObject = new DeviceRegistrationDeniedMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                        FireEvent(DeviceRegistrationDeniedResponseReceived, new ProtocolMessageArgs<DeviceRegistrationDeniedMessage>(DeviceRegistrationDeniedObject), sender);
                    break;
                // Type bytes outside 1 to 8 fall through here and are dropped without an event.
                default:
                    break;
            }
        }
        #endregion
    }
}
