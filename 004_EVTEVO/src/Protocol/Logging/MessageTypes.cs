/*
 * Type codes for the logging service that the logging MessageSwitch switches on.
 */
namespace EVTEVO.Protocol.Logging
{
    public class MessageTypes
    {
        public const byte AddEvent = 1;
        public const byte EditEvent = 2;
        public const byte DeleteEvent = 3;

    }
}
