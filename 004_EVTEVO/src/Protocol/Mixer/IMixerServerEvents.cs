/*
 * Declares the mixer events a server handles, each typed by its message class. Most settings come
 * in two forms: a Request event carrying a dedicated request class, such as
 * SystemTitlesRequestMessage, and a Command event carrying the full class, such as
 * SystemTitlesMessage, which the client receives back as a Response or Event. The two forms
 * therefore reach handlers with different payload types.
 */
using System;

namespace EVTEVO.Protocol.Mixer
{
    public interface IMixerServerEvents
    {
        event EventHandler<ProtocolMessageArgs<MixerStatusRequestMessage>> MixerStatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<SystemModeMessage>> SystemModeCommandReceived;
        event EventHandler<ProtocolMessageArgs<CameraLockMessage>> CameraLockCommandReceived;
        event EventHandler<ProtocolMessageArgs<SwitchMessage>> SwitchCommandReceived;
        event EventHandler<ProtocolMessageArgs<SystemTitlesRequestMessage>> SystemTitlesRequestReceived;
        event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputTitlesRequestMessage>> InputTitlesRequestReceived;
        event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesCommandReceived;
        event EventHandler<ProtocolMessageArgs<DateTimeRequestMessage>> DateTimeRequestReceived;
        event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeCommandReceived;
        event EventHandler<ProtocolMessageArgs<SystemModesRequestMessage>> SystemModesRequestReceived;
        event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesCommandReceived;
        event EventHandler<ProtocolMessageArgs<CamerasRequestMessage>> CamerasRequestReceived;
        event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasCommandReceived;
        event EventHandler<ProtocolMessageArgs<InputMutesRequestMessage>> InputMutesRequestReceived;
        event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesCommandReceived;
        /// <summary>
        /// Input failures have only a Request form here, while camera failures below also accept a
        /// Command.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<InputFailuresRequestMessage>> InputFailuresRequestReceived;
        event EventHandler<ProtocolMessageArgs<CameraFailuresRequestMessage>> CameraFailuresRequestReceived;
        event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresCommandReceived;
        event EventHandler<ProtocolMessageArgs<AuxiliaryModeMessage>> AuxiliaryModeCommandReceived;
        event EventHandler<ProtocolMessageArgs<AuxiliaryModesRequestMessage>> AuxiliaryModesRequestReceived;
        event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesCommandReceived;
        event EventHandler<ProtocolMessageArgs<MixerInfoRequestMessage>> MixerInfoRequestReceived;
        /// <summary>
        /// Reboot has a request class and a response class, and both arrive as Request events,
        /// MixerRebootResponseMessage through MixerRebootResponseRequestReceived.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MixerRebootRequestMessage>> MixerRebootRequestReceived;
        event EventHandler<ProtocolMessageArgs<MixerRebootResponseMessage>> MixerRebootResponseRequestReceived;
        /// <summary>
        /// DataBlobMessage breaks the pattern above: the same class backs both the Command and the
        /// Request, so the event fired is the only way to tell them apart.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobCommandReceived;
        event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobRequestReceived;
        /// <summary>
        /// IMixerClientEvents uses a different class, MixerConnectionResponseMessage, for its
        /// connection event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MixerConnectionRequestMessage>> MixerConnectionRequestReceived;
    }
}
