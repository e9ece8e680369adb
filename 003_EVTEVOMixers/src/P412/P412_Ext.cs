/*
 * P412 is 0 and so is the default; Ext is 1.
 */
namespace EVTEVO.Mixers.P412
{
    public enum P412_Ext : byte
    {
        P412 = 0,
        Ext = 1
    }
}
