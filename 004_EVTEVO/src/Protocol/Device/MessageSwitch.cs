/*
 * Routes incoming protocol messages to typed events for device registration, unregistration,
 * device lists, device info and database registration. HandleMessage takes each received Message
 * and picks a case by MessageType. It wraps the raw payload from GetMessage in the matching
 * message class and raises the corresponding event through the inherited FireEvent, but only when
 * the message's Class is the one expected for that type. A message whose type has no case, or
 * whose class does not match, raises nothing. The events are split between the client-side and
 * server-side event interfaces the class implements, so each side subscribes through its own
 * interface.
 */
using System;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Device
{
    public class MessageSwitch : MessageSwitchBase, IDeviceClientEvents, IDeviceServerEvents
    {
        #region IDeviceClientEvents Members

        public event EventHandler<ProtocolMessageArgs<RegisterWithDeviceMessage>> RegisterWithDeviceCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RegisterWithLocationMessage>> RegisterWithLocationCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RegistrationStatusMessage>> RegistrationStatusEventReceived;

        public event EventHandler<ProtocolMessageArgs<UnregisterDeviceMessage>> UnregisterDeviceCommandReceived;

        public event EventHandler<ProtocolMessageArgs<UnregisterDeviceStatusMessage>> UnregisterDeviceStatusEventReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceListRequestMessage>> DeviceListRequestReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceListMessage>> DeviceListResponseReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceListMessage>> DeviceListEventReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceInfoRequestMessage>> DeviceInfoRequestReceived;

        public event EventHandler<ProtocolMessageArgs<DeviceInfoMessage>> DeviceInfoResponseReceived;

        #endregion

        #region IDeviceServerEvents Members


        public event EventHandler<ProtocolMessageArgs<RegisterWithDatabaseMessage>> RegisterWithDatabaseCommandReceived;

        public event EventHandler<ProtocolMessageArgs<RegisterWithDatabaseStatusMessage>> RegisterWithDatabaseStatusEventReceived;

        #endregion

        /// <summary>
        /// Virtual so a derived switch can add cases or change routing; the sender argument is
        /// passed unchanged to FireEvent for every event raised.
        /// </summary>
        public virtual void HandleMessage(Object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.RegisterWithDevice:
                    // The typed message is constructed before the class check, so it is built even
                    // when no event follows; for example, a RegisterWithDevice message sent with
                    // class Event is built and then dropped.
                    RegisterWithDeviceMessage registerWithDeviceMsg = new RegisterWithDeviceMessage(message.GetMessage());

                    if (message.Class == Classes.Command)
                    {
                        FireEvent(RegisterWithDeviceCommandReceived, new ProtocolMessageArgs<RegisterWithDeviceMessage>(registerWithDeviceMsg), sender);
                    } break;

                case MessageTypes.RegisterWithLocation:
                    RegisterWithLocationMessage registerWithLocationMsg = new RegisterWithLocationMessage(message.GetMessage());

                    if (message.Class == Classes.Command)
                    {
                        FireEvent(RegisterWithLocationCommandReceived, new ProtocolMessageArgs<RegisterWithLocationMessage>(registerWithLocationMsg), sender);
                    } break;

                case MessageTypes.RegistrationStatus:
                    // Status messages are accepted only as Events, not Commands: only
                    // Classes.Event reaches RegistrationStatusEventReceived.
                    RegistrationStatusMessage registrationStatusMsg = new RegistrationStatusMessage(message.GetMessage());

                    if (message.Class == Classes.Event)
                    {
                        FireEvent(RegistrationStatusEventReceived, new ProtocolMessageArgs<RegistrationStatusMessage>(registrationStatusMsg), sender);
                    } break;

                case MessageTypes.UnregisterDevice:
                    UnregisterDeviceMessage unregisterDeviceMsg = new UnregisterDeviceMessage(message.GetMessage());

                    if (message.Class == Classes.Command)
                    {
                        FireEvent(UnregisterDeviceCommandReceived, new ProtocolMessageArgs<UnregisterDeviceMessage>(unregisterDeviceMsg), sender);
                    } break;

                case MessageTypes.UnregisterDeviceStatus:
                    UnregisterDeviceStatusMessage unregisterDeviceStatusMsg = new UnregisterDeviceStatusMessage(message.GetMessage());

                    if (message.Class == Classes.Event)
                    {
                        FireEvent(UnregisterDeviceStatusEventReceived, new ProtocolMessageArgs<UnregisterDeviceStatusMessage>(unregisterDeviceStatusMsg), sender);
                    } break;

                case MessageTypes.DeviceListRequest:
                    DeviceListRequestMessage deviceListRequestMsg = new DeviceListRequestMessage(message.GetMessage());

                    // List and info requests are accepted only with Classes.Request; their replies
                    // are matched separately in the DeviceList and DeviceInfo cases below.
                    if (message.Class == Classes.Request)
                    {
                        FireEvent(DeviceListRequestReceived, new ProtocolMessageArgs<DeviceListRequestMessage>(deviceListRequestMsg), sender);
                    } break;

                case MessageTypes.DeviceList:
                    // DeviceList is the one type accepted under two classes: the same parsed
                    // instance goes to DeviceListResponseReceived when the class is Response and
                    // to DeviceListEventReceived when it is Event, so subscribers to one event
                    // never see the other class's messages; any other class raises neither.
                    DeviceListMessage deviceListMsg = new DeviceListMessage(message.GetMessage());

                    if (message.Class == Classes.Response)
                    {
                        FireEvent(DeviceListResponseReceived, new ProtocolMessageArgs<DeviceListMessage>(deviceListMsg), sender);
                    }
                    if (message.Class == Classes.Event)
                    {
                        FireEvent(DeviceListEventReceived, new ProtocolMessageArgs<DeviceListMessage>(deviceListMsg), sender);
                    } break;

                case MessageTypes.DeviceInfoRequest:
                    DeviceInfoRequestMessage deviceInfoRequestMsg = new DeviceInfoRequestMessage(message.GetMessage());

                    if (message.Class == Classes.Request)
                    {
                        FireEvent(DeviceInfoRequestReceived, new ProtocolMessageArgs<DeviceInfoRequestMessage>(deviceInfoRequestMsg), sender);
                    } break;

                case MessageTypes.DeviceInfo:
                    DeviceInfoMessage deviceInfoMsg = new DeviceInfoMessage(message.GetMessage());

                    // Only Response is accepted here; unlike DeviceList, a DeviceInfo message sent
                    // as an Event raises nothing.
                    if (message.Class == Classes.Response)
                    {
                        FireEvent(DeviceInfoResponseReceived, new ProtocolMessageArgs<DeviceInfoMessage>(deviceInfoMsg), sender);
                    } break;

                case MessageTypes.RegisterWithDatabase:
                    // The last two cases feed the IDeviceServerEvents pair; the rest of the switch
                    // feeds IDeviceClientEvents.
                    RegisterWithDatabaseMessage registerWithDatabaseMsg = new RegisterWithDatabaseMessage(message.GetMessage());

                    if (message.Class == Classes.Command)
                    {
                        FireEvent(RegisterWithDatabaseCommandReceived, new ProtocolMessageArgs<RegisterWithDatabaseMessage>(registerWithDatabaseMsg), sender);
                    } break;

                case MessageTypes.RegisterWithDatabaseStatus:
                    RegisterWithDatabaseStatusMessage registerWithDatabaseStatusMsg = new RegisterWithDatabaseStatusMessage(message.GetMessage());

                    if (message.Class == Classes.Event)
                    {
                        FireEvent(RegisterWithDatabaseStatusEventReceived, new ProtocolMessageArgs<RegisterWithDatabaseStatusMessage>(registerWithDatabaseStatusMsg), sender);
                    } break;
            }
        }

    }
}
