/*
 * Names four byte codes, 0 through 3, in order.
 */
namespace EVTEVO.Mixers.P412
{
    public enum BackupChannelMessageType : byte
    {
        BackupEnable = 0,
        RecordChannelEnable = 1,
        RecordChannelGain = 2,
        RecordChannelInputEnable = 3
    }
}
