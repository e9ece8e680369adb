/*
 * The member values are indexes 0 and 1, not rates; the rate appears only in the name.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ExternalControlBaudRate : byte
    {
        Baud_57600 = 0,
        Baud_115200 = 1
    }
}
