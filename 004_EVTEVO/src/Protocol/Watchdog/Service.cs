/*
 * Holds the watchdog service number, 18, as a byte constant.
 */
namespace EVTEVO.Protocol.Watchdog
{
    public class Service
    {
        public const byte Number = 18;
    }
}
