/*
 * USB is 0 and so is the default; Ext is 1.
 */
namespace EVTEVO.Mixers.P412
{
    public enum PC_Ext : byte
    {
        USB = 0,
        Ext = 1
    }
}
