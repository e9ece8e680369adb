/*
 * The values are indexes 0 through 11 in rising rate order, not rates, so casting a member to int
 * gives its index, such as 11 for Baud_115200.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ExternalVideoBaudRate : byte
    {
        Baud_9600 = 0,
        Baud_19200 = 1,
        Baud_28800 = 2,
        Baud_38400 = 3,
        Baud_48000 = 4,
        Baud_57600 = 5,
        Baud_67200 = 6,
        Baud_76800 = 7,
        Baud_86400 = 8,
        Baud_96000 = 9,
        Baud_105600 = 10,
        Baud_115200 = 11
    }
}
