/*
 * Holds one member, LicenseID, at 0, which is the default value.
 */
namespace EVTEVO.Mixers.P412
{
    public enum LicensingMessageType : byte {
        LicenseID = 0
    }
}
