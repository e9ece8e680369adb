/*
 * Groups private fields describing an ASIO connection: current and reference sample rates, active
 * clients, flags, options, input and output latencies, and buffer sizes.
 */
namespace EVTEVO.Audio.ThesyconManaged
{
    /// <summary>
    /// Contains information about connection to the device.
    /// </summary>
    public class TUsbAudioASIOInstanceInfo
    {
        private int currentSampleRate;
        private int referenceSampleRate;
        private int activeAsioClients;
        private int flags;
        private int options;
        private int inputLatency;
        private int outputLatency;
        private int preferredSize;
        private int supportedSizesCount;
        private int[] supportedSizes;
    }
}
