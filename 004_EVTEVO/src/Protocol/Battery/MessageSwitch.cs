/*
 * Routes incoming battery protocol messages to typed events. HandleMessage switches on the
 * message's type code, wraps the payload in the matching message class, and raises the matching
 * event through the inherited FireEvent. It raises the event only when the message's class is the
 * one that type expects: type 0x0001 must be a Response, 0x0002 a Request, and 0x0003 through
 * 0x000A Events. The class implements both the client-side and server-side event interfaces, so
 * one instance can serve either end of the connection. Subscribers attach to the events they need,
 * and each received message is passed into HandleMessage.
 */
using System;

namespace EVTEVO.Protocol.Battery
{
    public class MessageSwitch : IO.MessageSwitchBase,
        IBatteryClientEvents,
        IBatteryServerEvents
    {
        #region Client events

        /// <summary>
        /// Raised for a type 0x0001 message whose class is Response, carrying the parsed power
        /// status reply.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<PowerStatusResponseMessage>> PowerStatusResponseReceived;

        #endregion

        #region Server events

        /// <summary>
        /// Raised for a type 0x0002 message whose class is Request.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RequestPowerStatusMessage>> RequestPowerStatusRequestReceived;

        #endregion

        #region IBatteryEvents Members

        /// <summary>
        /// The events in this group map, in declaration order, to type codes 0x0003 through 0x000A,
        /// and each is raised only for messages of class Event.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<SwitchedToBatteryMessage>> SwitchedToBatteryEventReceived;
        public event EventHandler<ProtocolMessageArgs<SwitchedFromBatteryMessage>> SwitchedFromBatteryEventReceived;
        public event EventHandler<ProtocolMessageArgs<LowBatteryAlarmMessage>> LowBatteryAlarmEventReceived;
        public event EventHandler<ProtocolMessageArgs<CriticalBatteryAlarmMessage>> CriticalBatteryAlarmEventReceived;
        public event EventHandler<ProtocolMessageArgs<ChargingMessage>> ChargingEventReceived;
        public event EventHandler<ProtocolMessageArgs<ResumedMessage>> ResumedEventReceived;
        public event EventHandler<ProtocolMessageArgs<SuspendedMessage>> SuspendedEventReceived;
        public event EventHandler<ProtocolMessageArgs<PowerStatusChangedMessage>> PowerStatusChangedEventReceived;
        #endregion

        /// <summary>
        /// Virtual, so a subclass can override the routing. A type code not listed matches no case,
        /// and the message is ignored without any event. The sender argument is handed to FireEvent
        /// along with the typed arguments.
        /// </summary>
        public virtual void HandleMessage(Object sender, Message message)
        {
            switch (message.MessageType)
            {
                case 0x0001:
                    // The payload is parsed into the typed message before the class is checked. A
                    // message with the right type code but the wrong class is therefore still
                    // constructed, then dropped without raising any event.
                    PowerStatusResponseMessage powerStatusResponse = new PowerStatusResponseMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                        FireEvent(PowerStatusResponseReceived, new ProtocolMessageArgs<PowerStatusResponseMessage>(powerStatusResponse), sender);
                    break;

                case 0x0002:
                    RequestPowerStatusMessage requestPowerStatus = new RequestPowerStatusMessage(message.GetMessage());
                    if (message.Class == Classes.Request)
                        FireEvent(RequestPowerStatusRequestReceived, new ProtocolMessageArgs<RequestPowerStatusMessage>(requestPowerStatus), sender);
                    break;

                case 0x0003:
                    SwitchedToBatteryMessage switchToBattery = new SwitchedToBatteryMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(SwitchedToBatteryEventReceived, new ProtocolMessageArgs<SwitchedToBatteryMessage>(switchToBattery), sender);
                    break;

                case 0x0004:
                    SwitchedFromBatteryMessage switchToPower = new SwitchedFromBatteryMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(SwitchedFromBatteryEventReceived, new ProtocolMessageArgs<SwitchedFromBatteryMessage>(switchToPower), sender);
                    break;

                case 0x0005:
                    LowBatteryAlarmMessage lowBatteryAlarm = new LowBatteryAlarmMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(LowBatteryAlarmEventReceived, new ProtocolMessageArgs<LowBatteryAlarmMessage>(lowBatteryAlarm), sender);
                    break;

                case 0x0006:
                    CriticalBatteryAlarmMessage criticalBatteryAlarm = new CriticalBatteryAlarmMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(CriticalBatteryAlarmEventReceived, new ProtocolMessageArgs<CriticalBatteryAlarmMessage>(criticalBatteryAlarm), sender);
                    break;

                case 0x0007:
                    ChargingMessage charging = new ChargingMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(ChargingEventReceived, new ProtocolMessageArgs<ChargingMessage>(charging), sender);
                    break;

                case 0x0008:
                    ResumedMessage resumed = new ResumedMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(ResumedEventReceived, new ProtocolMessageArgs<ResumedMessage>(resumed), sender);
                    break;

                case 0x0009:
                    SuspendedMessage suspended = new SuspendedMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(SuspendedEventReceived, new ProtocolMessageArgs<SuspendedMessage>(suspended), sender);
                    break;

                case 0x000A:
                    PowerStatusChangedMessage powerStatusChanged = new PowerStatusChangedMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(PowerStatusChangedEventReceived, new ProtocolMessageArgs<PowerStatusChangedMessage>(powerStatusChanged), sender);
                    break;
            }
        }
    }
}
