/*
 * Declares the chat client's two events, each typed by the incoming message class it delivers.
 */
using System;

namespace EVTEVO.Protocol.Chat
{
    public interface IChatClientEvents
    {
        event EventHandler<ProtocolMessageArgs<PeopleResponseMessage>> PeopleResponseReceived;
        event EventHandler<ProtocolMessageArgs<MessageMessage>> MessageEventReceived;
    }
}
