/*
 * Declares the database events a server handles for incoming requests, each typed by its message
 * class. Most requests have a dedicated class, while delete, save-device and the two media-info
 * updates share their class with the Response events of IDatabaseClientEvents.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public interface IDatabaseServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> RequestDatabaseStatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<RequestSessionMessage>> RequestSessionRequestReceived;
        event EventHandler<ProtocolMessageArgs<SaveSessionMessage>> SaveSessionRequestReceived;
        event EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> SaveNewSessionRequestReceived;
        event EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> SaveMediaInfoRequestReceived;
        event EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> RequestMixerConfigurationRequestReceived;
        event EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> DeleteSessionMediaInfoRequestReceived;
        event EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> SaveDeviceRequestReceived;
        event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> UpdateSessionMediaInfoDurationRequestReceived;
        event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> UpdateSessionMediaInfoStatusRequestReceived;
        /// <summary>
        /// SyncMixerConfigurationMessage is a class separate from RequestMixerConfigurationMessage,
        /// so the two requests reach different events and handlers.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> SyncMixerConfigurationRequestReceived;
    }
}
