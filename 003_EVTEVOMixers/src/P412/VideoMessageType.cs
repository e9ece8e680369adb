/*
 * Names twelve consecutive byte codes, 0 through 11, each used once. A byte of 12 or more cast to
 * this type matches no member and raises no error.
 */
namespace EVTEVO.Mixers.P412
{
    public enum VideoMessageType : byte
    {
        VideoInputName = 0,
        VideoInputEnable = 1,
        VideoInputLockEnable = 2,
        VideoInputLock = 3,
        VideoOutputName = 4,
        VideoOutputEnable = 5,
        VideoOutputLockEnable = 6,
        VideoOutputMute = 7,
        VideoInputEnablePerOutput = 8,
        VideoOutputControlAssignment = 9,
        VideoOutputDefaultVideoIn = 10,
        VideoOutputFallbackEnable = 11
    }
}
