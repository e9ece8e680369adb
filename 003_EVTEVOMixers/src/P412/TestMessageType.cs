/*
 * Names two byte codes: TestMode is 0 and LightIndicatorPattern is 1.
 */
namespace EVTEVO.Mixers.P412
{
    public enum TestMessageType : byte
    {
        TestMode = 0,
        LightIndicatorPattern = 1
    }
}
