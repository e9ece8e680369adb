/*
 * Names byte codes 0 through 10 with no gaps. The value 2 has a member named Unused, so the run
 * stays unbroken.
 */
namespace EVTEVO.Mixers.P412
{
    public enum MixerMessageType : byte
    {
        MixerInfo = 0,
        MixerStatus = 1,
        Unused = 2,
        GlobalMuteEnable = 3,
        VideoLockEnable = 4,
        RecordStatus = 5,
        PrivateStatus = 6,
        Demo = 7,
        GlobalMute = 8,
        Playback = 9,
        DynamicInputLevelsReporting = 10
    }
}
