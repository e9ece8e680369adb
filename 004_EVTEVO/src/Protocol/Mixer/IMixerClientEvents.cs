/*
 * Declares the mixer events a client handles, each typed by its message class. For titles,
 * date-time, modes, cameras, mutes, failures, auxiliary modes and data blobs one message class
 * backs both a Response and an Event, so the same handling can serve a reply and an unsolicited
 * update but must be attached to both events. Mode, camera lock and switch changes arrive only as
 * Events, using the classes IMixerServerEvents delivers as Commands.
 */
using System;

namespace EVTEVO.Protocol.Mixer
{
    public interface IMixerClientEvents
    {
        /// <summary>
        /// MixerStatusResponseReceived has no Event twin, and its class differs from the
        /// MixerStatusRequestMessage the server receives.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MixerStatusMessage>> MixerStatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<MixerDisconnectedMessage>> MixerDisconnectedEventReceived;
        event EventHandler<ProtocolMessageArgs<SystemModeMessage>> SystemModeEventReceived;
        event EventHandler<ProtocolMessageArgs<CameraLockMessage>> CameraLockEventReceived;
        event EventHandler<ProtocolMessageArgs<SwitchMessage>> SwitchEventReceived;
        event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesResponseReceived;
        event EventHandler<ProtocolMessageArgs<SystemTitlesMessage>> SystemTitlesEventReceived;
        event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesResponseReceived;
        event EventHandler<ProtocolMessageArgs<InputTitlesMessage>> InputTitlesEventReceived;
        event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeEventReceived;
        event EventHandler<ProtocolMessageArgs<DateTimeMessage>> DateTimeResponseReceived;
        event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesResponseReceived;
        event EventHandler<ProtocolMessageArgs<SystemModesMessage>> SystemModesEventReceived;
        event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasResponseReceived;
        event EventHandler<ProtocolMessageArgs<CamerasMessage>> CamerasEventReceived;
        event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesResponseReceived;
        event EventHandler<ProtocolMessageArgs<InputMutesMessage>> InputMutesEventReceived;
        event EventHandler<ProtocolMessageArgs<InputFailuresMessage>> InputFailuresResponseReceived;
        event EventHandler<ProtocolMessageArgs<InputFailuresMessage>> InputFailuresEventReceived;
        event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresResponseReceived;
        event EventHandler<ProtocolMessageArgs<CameraFailuresMessage>> CameraFailuresEventReceived;
        /// <summary>
        /// AuxiliaryModeMessage, singular, is Event-only, while AuxiliaryModesMessage below backs
        /// both a Response and an Event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<AuxiliaryModeMessage>> AuxiliaryModeEventReceived;
        event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesResponseReceived;
        event EventHandler<ProtocolMessageArgs<AuxiliaryModesMessage>> AuxiliaryModesEventReceived;
        event EventHandler<ProtocolMessageArgs<MixerInfoMessage>> MixerInfoResponseReceived;
        event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobResponseReceived;
        event EventHandler<ProtocolMessageArgs<DataBlobMessage>> DataBlobEventReceived;
        /// <summary>
        /// MixerConnectionResponseMessage is a separate class from the
        /// MixerConnectionRequestMessage of IMixerServerEvents, and this is its only event here.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MixerConnectionResponseMessage>> MixerConnectionResponseReceived;
    }
}
