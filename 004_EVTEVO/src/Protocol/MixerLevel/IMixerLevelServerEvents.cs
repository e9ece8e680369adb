/*
 * Declares two level events a server handles: an enable Command and an info Request, each with its
 * own class.
 */
using System;

namespace EVTEVO.Protocol.MixerLevel
{
    public interface IMixerLevelServerEvents
    {
        event EventHandler<ProtocolMessageArgs<LevelsEnableMessage>> LevelsEnableCommandReceived;
        event EventHandler<ProtocolMessageArgs<LevelsInfoRequestMessage>> LevelsInfoRequestReceived;
    }
}
