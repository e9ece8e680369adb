/*
 * Service number that time messages pass to their base constructor.
 */
namespace EVTEVO.Protocol.Time
{
    public class Service
    {
        public const byte Number = 4;
    }
}
