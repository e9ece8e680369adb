/*
 * Holds P412 sizing constants, helpers that convert between byte flag arrays and bool arrays, and
 * the indicator codes used by indicator enable responses.
 */
namespace EVTEVO.Mixers.P412
{
    public static class PUV
    {
        public const int AudioChannels = 12;
        public const int VideoChannels = 12;
        public const int SwitchersAmount = 10;
        public const int ReportSize = 2;
        public const int NameSize = 52;
        public const int AudioChannelsWithConference = 13;
        
        public static bool[] ConvertByteToBool(byte[] source)
        {
            bool[] value = new bool[source.Length];
            for (int i = 0; i < value.Length; i++)
            {
                // Any nonzero byte counts as true, so 2 and 255 both map to true.
                value[i] = source[i] != 0;
            }
            return value;
        }

        public static void ConvertBoolToByte(bool[] source, byte[] destination)
        {
            // Copies only as many flags as both arrays hold; destination bytes past the source's
            // length keep their old values.
            for (int i = 0; i < source.Length && i < destination.Length; i++)
            {
                destination[i] = (source[i] ? (byte) 1 : (byte) 0);
            }
        }

        public enum Indicators
        {
            Record = 0x00,
            Mute = 0x01,
            Talk = 0x02,
            DisconnectedError = 0x03,
            Private = 0x04,
            Demo = 0x05,
            NotifyIdentify = 0x06,
            Disabled = 0x07,
            GlobalMute = 0x08
        }
    }
}
