/*
 * Service number that the chat message classes pass to their base constructor.
 */
namespace EVTEVO.Protocol.Chat
{
    public class Service
    {
        public const byte Number = 16;
    }
}
