/*
 * SuccessOff uses 0 for both success and off, and On is 1; codes 2 to 7 name failures.
 */
namespace EVTEVO.Mixers.P412
{
    public enum StatusResponse : byte
    {
        SuccessOff = 0,
        On = 1,
        Failure = 2,
        InvalidCommand = 3,
        InvalidParameters = 4,
        DataOutofRange = 5,
        InvalidVersion = 6,
        InvalidChecksum = 7
    }
}
