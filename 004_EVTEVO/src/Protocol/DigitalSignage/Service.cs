/*
 * Service number digital signage messages pass to their base constructor.
 */
namespace EVTEVO.Protocol.DigitalSignage
{
    public class Service
    {
        public const byte Number = 15;
    }
}
