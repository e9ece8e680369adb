/*
 * Chat type codes that the chat MessageSwitch switches on to pick a message class.
 */
namespace EVTEVO.Protocol.Chat
{
    public class MessageTypes
    {
        public const byte PeopleRequest = 1;
        public const byte PeopleResponse = 2;
        public const byte Message = 3;
    }
}
