/*
 * Names seven consecutive byte codes, 0 through 6, each used once. A byte of 7 or more cast to
 * this type matches no member.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ExternalVideoMessageType : byte
    {
        ExternalSwitcherNumber = 0,
        MultiviewOutputMode = 1,
        ExternalControlDirectVideoSwitchingEnable = 2,
        PCDirectVideoSwitchingEnable = 3,
        VideoOutSwitching = 4,
        P412VideoSwitchingEnable = 5,
        VideoDevelopmentEnable = 6
    }
}
