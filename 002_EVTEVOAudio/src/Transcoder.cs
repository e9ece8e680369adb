/*
 * Exposes static transcoding routines between Ogg, AAC and WMA, each forwarding to a native
 * javsaudio function and passing its progress back to the caller. Each method wraps the caller's
 * IProgress in a local function and turns that into a cdecl delegate. It passes the delegate along
 * with the file paths and returns the native TranscodeResult unchanged: zero for success, negative
 * codes for failures. A null IProgress is accepted, and the reports are then dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    public enum TranscodeResult
    {
        Ok = 0,
        ReaderNotFound = -1,
        WriteNotFound = -2,
        InitError = -3,
        InputFileError = -4,
        OutputFormatError = -5,
        OutputFileError = -6,
        WriteError = -7,
        ReadError = -8
    }

    public enum TranscodeStep
    {
        Initializing = 0,
        Processing,
        Completed
    };

    public class Transcoder
    {
        /// <summary>
        /// Must match the native callback signature and calling convention; the status struct
        /// arrives by reference, so the native side fills it and the delegate only reads it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void javsaudio_transcode_status_callback(ref javsaudio_transcode_status status);

        /// <summary>
        /// Field order and sizes mirror the native status struct: the step as an int-sized enum,
        /// then the percentage.
        /// </summary>
        private struct javsaudio_transcode_status
        {
            public TranscodeStep status_code;
            public int percentage;
        };


        /// <summary>
        /// LPStr marshals each path as a null-terminated ANSI string, so characters outside the
        /// current code page may not reach the native side intact.
        /// </summary>
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private extern static TranscodeResult javsaudio_transcode_ogg_to_aac(
            [MarshalAs(UnmanagedType.LPStr)] string input_file,
            [MarshalAs(UnmanagedType.LPStr)] string output_file,
            javsaudio_transcode_status_callback callback);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private extern static TranscodeResult javsaudio_transcode_ogg_to_ogg(
            [MarshalAs(UnmanagedType.LPStr)] string input_file,
            [MarshalAs(UnmanagedType.LPStr)] string output_file,
            javsaudio_transcode_status_callback callback);


        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private extern static TranscodeResult javsaudio_transcode_wma_to_ogg(
            [MarshalAs(UnmanagedType.LPStr)] string input_file,
            [MarshalAs(UnmanagedType.LPStr)] string output_file,
            javsaudio_transcode_status_callback callback);


        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private extern static TranscodeResult javsaudio_transcode_ogg_to_wma(
            [MarshalAs(UnmanagedType.LPStr)] string input_file,
            [MarshalAs(UnmanagedType.LPStr)] string output_file,
            javsaudio_transcode_status_callback callback);



        /// <summary>
        /// Converts Ogg to AAC; the native routine may invoke the callback several times during the
        /// call, and each invocation becomes one progress report.
        /// </summary>
        public static TranscodeResult OggToAAC(string inputFile, string outputFile, IProgress<TranscodeProgress> progress)
        {
            unsafe {
                void localCallback_func(ref javsaudio_transcode_status status)
                {
                    // Lets callers pass null when they do not want progress.
                    if (progress != null)
                        progress.Report(new TranscodeProgress
                        {
                            Progress = status.percentage,
                            Step = status.status_code
                        });
                }

                // The delegate stays referenced by this argument for the duration of the native
                // call, which keeps it from being collected while native code may still invoke it.
                var callback = new javsaudio_transcode_status_callback(localCallback_func);
                return javsaudio_transcode_ogg_to_aac(inputFile, outputFile, callback);
            }
        }


        /// <summary>
        /// Runs the native Ogg-to-Ogg routine with the same progress forwarding as OggToAAC.
        /// </summary>
        public static TranscodeResult OggToStereo(string inputFile, string outputFile, IProgress<TranscodeProgress> progress)
        {
            unsafe {
                void localCallback_func(ref javsaudio_transcode_status status)
                {
                    if (progress != null)
                        progress.Report(new TranscodeProgress
                        {
                            Progress = status.percentage,
                            Step = status.status_code
                        });
                }

                var callback = new javsaudio_transcode_status_callback(localCallback_func);

                return javsaudio_transcode_ogg_to_ogg(inputFile, outputFile, callback);
            }
        }



        /// <summary>
        /// Converts WMA to Ogg through the native routine, with the same progress forwarding.
        /// </summary>
        public static TranscodeResult WMAToOgg(string inputFile, string outputFile, IProgress<TranscodeProgress> progress)
        {
            unsafe
            {
                void localCallback_func(ref javsaudio_transcode_status status)
                {
                    if (progress != null)
                        progress.Report(new TranscodeProgress
                        {
                            Progress = status.percentage,
                            Step = status.status_code
                        });
                }

                var callback = new javsaudio_transcode_status_callback(localCallback_func);
                return javsaudio_transcode_wma_to_ogg(inputFile, outputFile, callback);
            }
        }


        /// <summary>
        /// Converts Ogg to WMA through the native routine, with the same progress forwarding.
        /// </summary>
        public static TranscodeResult OggToWMA(string inputFile, string outputFile, IProgress<TranscodeProgress> progress)
        {
            unsafe
            {
                void localCallback_func(ref javsaudio_transcode_status status)
                {
                    if (progress != null)
                        progress.Report(new TranscodeProgress
                        {
                            Progress = status.percentage,
                            Step = status.status_code
                        });
                }

                var callback = new javsaudio_transcode_status_callback(localCallback_func);

                return javsaudio_transcode_ogg_to_wma(inputFile, outputFile, callback);
            }
        }
    }
}
