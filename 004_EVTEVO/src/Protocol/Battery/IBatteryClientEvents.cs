/*
 * Declares the events a battery client raises, each carrying its typed message in
 * ProtocolMessageArgs. There is one event for the power-status response and eight for battery
 * events: switching to or from battery, low and critical alarms, charging, resume, suspend and
 * power-status change.
 */
using System;

namespace EVTEVO.Protocol.Battery
{
    /// <summary>
    /// Replies and battery events a client receives.
    /// </summary>
    public interface IBatteryClientEvents
    {
        /// <summary>
        /// This is the only response event, matching the single RequestPowerStatus request the
        /// server side receives.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<PowerStatusResponseMessage>> PowerStatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<SwitchedToBatteryMessage>> SwitchedToBatteryEventReceived;
        event EventHandler<ProtocolMessageArgs<SwitchedFromBatteryMessage>> SwitchedFromBatteryEventReceived;
        event EventHandler<ProtocolMessageArgs<LowBatteryAlarmMessage>> LowBatteryAlarmEventReceived;
        event EventHandler<ProtocolMessageArgs<CriticalBatteryAlarmMessage>> CriticalBatteryAlarmEventReceived;
        event EventHandler<ProtocolMessageArgs<ChargingMessage>> ChargingEventReceived;
        event EventHandler<ProtocolMessageArgs<ResumedMessage>> ResumedEventReceived;
        event EventHandler<ProtocolMessageArgs<SuspendedMessage>> SuspendedEventReceived;
        event EventHandler<ProtocolMessageArgs<PowerStatusChangedMessage>> PowerStatusChangedEventReceived;
    }
}
