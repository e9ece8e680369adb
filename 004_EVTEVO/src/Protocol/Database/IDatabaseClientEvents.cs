/*
 * Declares the database events a client handles, each carrying the sender and a
 * ProtocolMessageArgs typed by the message class. Some classes back both an Event and a Response,
 * so a subscriber wanting every update of that kind attaches to both.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public interface IDatabaseClientEvents
    {
        /// <summary>
        /// DatabaseStatusMessage and, further down, MixerConfigurationMessage each arrive through
        /// both an unsolicited Event and a Response event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> DatabaseStatusEventReceived;
        event EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> DatabaseStatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> MasterUpdatedEventReceived;
        event EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> SessionUpdatedEventReceived;
        event EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> ScheduleUpdatedEventReceived;
        event EventHandler<ProtocolMessageArgs<SessionDataMessage>> SessionDataResponseReceived;
        event EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> DatabaseErrorResponseReceived;
        event EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> MixerConfigurationResponseReceived;
        event EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> MixerConfigurationEventReceived;
        /// <summary>
        /// These four Response events reuse the same message classes as the matching Request events
        /// of IDatabaseServerEvents, so one class travels in both directions.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> DeleteSessionMediaInfoResponseReceived;
        event EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> SaveDeviceResponseReceived;
        event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> UpdateSessionMediaInfoDurationResponseReceived;
        event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> UpdateSessionMediaInfoStatusResponseReceived;
    }
}
