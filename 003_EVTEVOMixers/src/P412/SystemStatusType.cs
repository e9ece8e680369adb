/*
 * Names eight consecutive byte codes, 0 through 7. JMOK is 0 and so is the default.
 */
namespace EVTEVO.Mixers.P412
{
    public enum SystemStatusType : byte {
        JMOK = 0,
        LineMic = 1,
        NonJM = 2,
        Disabled = 3,
        JM_FWUpdateSuccess = 4,
        JM_FWUpdateFailure = 5,
        JM_PowerFailure = 6,
        JM_CommFailure = 7
    }
}
