/*
 * Names three consecutive byte codes, 0 through 2. Its gain code is 1, while
 * BackupChannelMessageType gives RecordChannelGain the code 2.
 */
namespace EVTEVO.Mixers.P412
{
    public enum RecordMessageType : byte
    {
        EnableChannel = 0,
        ChannelGain = 1,
        ChannelInputEnable = 2
    }
}
