/*
 * Declares the media events a client handles, each typed by its message class. The transport and
 * file events reuse the classes that IMediaDeviceServerEvents delivers as Commands, while
 * VolumeMessage and CurrentStateMessage each back both an Event and a Response.
 */
using System;

namespace EVTEVO.Protocol.MediaDevice
{
    public interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaEventReceived;
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaEventReceived;
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaEventReceived;
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekEventReceived;
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampEventReceived;
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindEventReceived;
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardEventReceived;
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaEventReceived;
        /// <summary>
        /// MediaEnded and, below, MediaRewound have no counterpart in IMediaDeviceServerEvents.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MediaEndedMessage>> MediaEndedEventReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeEventReceived;
        /// <summary>
        /// VolumeMessage arrives here both unsolicited and as a reply, so a subscriber keeping the
        /// volume current attaches to both events.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeResponseReceived;
        event EventHandler<ProtocolMessageArgs<MediaRewoundMessage>> MediaRewoundEventReceived;
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileEventReceived;
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackEventReceived;
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardEventReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateEventReceived;
		event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateResponseReceived;
    }
}
