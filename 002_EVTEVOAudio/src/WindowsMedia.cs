/*
 * Cuts a time range out of a media file through the native javsaudio library, turning its integer
 * result into a bool where zero means success.
 */
using System;
using System.Runtime.InteropServices;


namespace EVTEVO.Audio
{
    public class WindowsMedia
    {
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private extern static int javsaudio_wmv_cut(
            [MarshalAs(UnmanagedType.LPStr)] string input_file,
            [MarshalAs(UnmanagedType.LPStr)] string output_file,
            double start_seconds,
            double end_seconds,
            out double output_start_seconds,
            javsaudio_wmv_cut_progress callback,
            IntPtr context);

        


        private delegate void javsaudio_wmv_cut_progress(int progress, IntPtr context);

 
        public static bool Cut(string inputFile, string outputFile, double startSeconds, double endSeconds, out double actualStartSeconds)
        {
            // No progress callback or context is passed, and the native call writes the start it
            // actually used into actualStartSeconds.
            int ret = javsaudio_wmv_cut(inputFile, outputFile, startSeconds, endSeconds, out actualStartSeconds, null, IntPtr.Zero);
            return ret == 0;
        }
        
    }
}
