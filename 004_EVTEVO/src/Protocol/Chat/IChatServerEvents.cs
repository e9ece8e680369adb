/*
 * Declares the one chat event, raised for an incoming PeopleRequestMessage.
 */
using System;

namespace EVTEVO.Protocol.Chat
{
    public interface IChatServerEvents
    {
        event EventHandler<ProtocolMessageArgs<PeopleRequestMessage>> PeopleRequestReceived;
    }
}
