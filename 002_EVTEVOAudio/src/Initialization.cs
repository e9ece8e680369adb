/*
 * Thin managed entry points for setting up and tearing down the native audio library; both
 * GetDevices and the Player constructor call Initialize, so it can run more than once.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    class Initialization
    {
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_init();

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_cleanup();

        public static Int32 Initialize()
        {
            return javsaudio_init();
        }

        public static void Cleanup()
        {
            javsaudio_cleanup();
        }
    }
}
