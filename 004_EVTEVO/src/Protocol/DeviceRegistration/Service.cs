/*
 * Gives the service number that the device-registration messages pass to their base constructor
 * along with a type code.
 */
namespace EVTEVO.Protocol.DeviceRegistration
{
    public class Service
    {
        public const byte Number = 2;
    }
}
