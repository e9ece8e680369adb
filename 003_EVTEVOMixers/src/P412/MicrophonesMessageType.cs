/*
 * Names nine consecutive byte codes, 0 through 8, each used once. Casting a byte of 9 or more
 * gives an unnamed value.
 */
namespace EVTEVO.Mixers.P412
{
    public enum MicrophonesMessageType : byte
    {
        MicrophonePickupPattern = 0,
        MicrophoneAction = 1,
        StopHoldTime = 2,
        MicIndicatorEnable = 3,
        IndicatorPattern = 4,
        IdentifyMicrophones = 5,
        ColorPatternPriority = 6,
        ColorPatternSwitching = 7,
        RecordColor = 8
    }
}
