/*
 * Declares a single event delivering each RecorderLevelsMessage wrapped in ProtocolMessageArgs.
 */
using System;

namespace EVTEVO.Protocol.RecordingLevels
{
    public interface IRecordingLevelsClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RecorderLevelsMessage>> RecorderLevelsEventReceived;
    }
}
