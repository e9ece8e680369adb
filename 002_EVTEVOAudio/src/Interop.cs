/*
 * Managed layout of per-frame statistics from native code, with peak and decibel arrays stored
 * inline at a fixed length of MAX_CHANNELS each.
 */
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    public class Interop
    {
        const int MAX_CHANNELS = 32;

        public struct javsaudio_frame_stats
        {
            public int num_channels;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst= MAX_CHANNELS)]
            public float[] peaks;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNELS)]
            public float[] decibels;
        }
    }
}
