/*
 * Global is 0, so it is the default for an unset field; the groups follow as 1 to 3.
 */
namespace EVTEVO.Mixers.P412
{
    public enum CommonModeGroup : byte
    {
        Global = 0,
        Group_1 = 1,
        Group_2 = 2,
        Group_3 = 3
    }
}
