/*
 * Names twelve consecutive byte codes, 0 through 11. The display settings come in enable and color
 * pairs at 3 and 4, 5 and 6, and 7 and 8.
 */
namespace EVTEVO.Mixers.P412
{
    public enum IndicatorsMessageType : byte
    {
        IndicatorsBrightness = 0,
        CommonRgb = 1,
        CommonColorEnable = 2,
        InputMuteDisplayEnable = 3,
        InputMuteDisplayColor = 4,
        InputDisabledDisplayEnable = 5,
        InputDisabledDisplayColor = 6,
        InputFailedDisplayEnable = 7,
        InputFailedDisplayColor = 8,
        AbsoluteActivationLevel = 9,
        RelativeActivationLevel = 10,
        IndicatorsReleaseTime = 11
    }
}
