/*
 * Service number that the logging message classes pass to their base constructor.
 */
namespace EVTEVO.Protocol.Logging
{
    public class Service
    {
        public const byte Number = 9;

    }
}
