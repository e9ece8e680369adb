/*
 * Lists the byte codes for the device-registration messages; each message constructor stamps one
 * and MessageSwitch switches on it, so the codes must stay unique.
 */
namespace EVTEVO.Protocol.DeviceRegistration
{
    public class MessageTypes
    {
        public const byte DeviceRegisterRequest = 1;
        public const byte DeviceRegistrationAccepted = 2;
        public const byte ConnectToPrimary = 3;
        public const byte BecomeNewPrimary = 4;
        public const byte DeviceUnregisterRequest = 5;
        public const byte DeviceUnregisterSuccess = 6;
        public const byte ServicesAvailableUpdated = 7;
        public const byte DeviceRegistrationDenied = 8;
    }
}
