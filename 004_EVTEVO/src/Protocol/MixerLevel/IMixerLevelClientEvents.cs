/*
 * Declares the level events a client handles: an info Response and Events for levels and tallies,
 * each with its own message class.
 */
using System;

namespace EVTEVO.Protocol.MixerLevel
{
    public interface IMixerLevelClientEvents
    {
        event EventHandler<ProtocolMessageArgs<LevelsInfoMessage>> LevelsInfoResponseReceived;
        event EventHandler<ProtocolMessageArgs<LevelsMessage>> LevelsEventReceived;
        event EventHandler<ProtocolMessageArgs<TalliesMessage>> TalliesEventReceived;
    }
}
