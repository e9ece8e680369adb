/*
 * Codes 0 through 6 are consecutive, and All sits apart at 254, so 7 to 253 have no name.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ComponentType : byte
    {
        ARM = 0,
        XMOS1 = 1,
        XMOS2 = 2,
        DSP = 3,
        Microphone = 4,
        Profile = 5,
        DefaultProfile = 6,
        All = 254
    }
}
