/*
 * Names nine consecutive byte codes, 0 through 8. Only 0 and 1 are named as reports; the other
 * seven are named as events.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ReportsEventsMessageType : byte
    {
        AudioInLevelsReport = 0,
        AudioOutLevelsReport = 1,
        AudioTalliesEvent = 2,
        VideoTalliesEvent = 3,
        InStatusChangeEvent = 4,
        ButtonActionEvent = 5,
        AudioInMuteEvent = 6,
        AudioOutMuteEvent = 7,
        ExternalSwitcherCommFailureEvent = 8
    }
}
