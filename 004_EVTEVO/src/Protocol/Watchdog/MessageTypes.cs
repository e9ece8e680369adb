/*
 * Type bytes 1 to 4, which MessageSwitch compares with each message's MessageType.
 */
namespace EVTEVO.Protocol.Watchdog
{
    public class MessageTypes
    {
        public const byte DisableWatchdogRequest = 1;
        public const byte RestartServiceRequest = 2;
        public const byte RestartApplicationRequest = 3;
        public const byte SoftwareFailEvent = 4;
    }
}
