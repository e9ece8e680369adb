/*
 * Declares the structures and stream-state enum exchanged with the native javsaudio library.
 * Sequential layout keeps fields in declared order, as the native side expects, so fields must not
 * be reordered or retyped.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    [StructLayout(LayoutKind.Sequential)]
    struct javsaudio_device
    {
        public int open;

        public int sample_rate;
        public int input_buffer_size;
        public int output_buffer_size;
    }

    enum JAVSAUDIO_BUFFER_STREAM_STATE
    {
        JAVSAUDIO_BUFFER_STREAM_NONE = 0,
        JAVSAUDIO_BUFFER_STREAM_START = 1,
        JAVSAUDIO_BUFFER_STREAM_RUNNING = 2,
        JAVSAUDIO_BUFFER_STREAM_END = 3
    }

    [StructLayout(LayoutKind.Sequential)]
    struct javsaudio_buffer
    {
        public int number_channels;
        public int number_samples;
        public int data_size;
        public JAVSAUDIO_BUFFER_STREAM_STATE stream_state;
        /// <summary>
        /// Raw pointer to the sample data, whose size in bytes is held in data_size.
        /// </summary>
        public IntPtr data;
    }




    [StructLayout(LayoutKind.Sequential)]
    unsafe struct javsaudio_reader
    {
        public double duration;
        public int seekable;
        public int number_channels;
        public int sample_rate;
        public int bit_rate;
        public int eof;
    }

   

}
