/*
 * Names five consecutive byte codes, 0 through 4, and Request at 0 is the default.
 */
namespace EVTEVO.Mixers.P412
{
    public enum MessageClass : byte
    {
        Request = 0,
        Command = 1,
        Response = 2,
        Event = 3,
        Report = 4
    }
}
