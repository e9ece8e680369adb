/*
 * Declares the media events a server handles, each typed by its message class. Playback, seeking
 * and file events are Commands, and VolumeMessage and CurrentStateMessage each back both a Command
 * and a Request, told apart only by which event fires.
 */
using System;

namespace EVTEVO.Protocol.MediaDevice
{
    public interface IMediaDeviceServerEvents
    {
        /// <summary>
        /// Load through close use the same classes the client receives as Events, so one message
        /// class names an action on both sides.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampCommandReceived;
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindCommandReceived;
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeCommandReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeRequestReceived;
        /// <summary>
        /// ShowMessageMessage is the only Command here with no event in IMediaDeviceClientEvents.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ShowMessageMessage>> ShowMessageCommandReceived;
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateCommandReceived;
		event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateRequestReceived;
    }
}
