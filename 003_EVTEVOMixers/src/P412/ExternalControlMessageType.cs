/*
 * Names four consecutive byte codes, 0 through 3.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ExternalControlMessageType : byte
    {
        ControlEnable = 0,
        BaudRate = 1,
        ProtocolVersion = 2,
        ChecksumEnable = 3
    }
}
