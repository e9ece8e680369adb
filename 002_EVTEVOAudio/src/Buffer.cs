/*
 * Planar multichannel float buffer that copies samples between managed jagged arrays and a native
 * javsaudio_buffer. The native data field is read as a pointer to an array of per-channel
 * pointers, each pointing to contiguous floats for that channel. Device creates one instance per
 * direction when it opens and reuses it on every callback, copying input in before its handler
 * runs and output back afterwards.
 */
using System;

namespace EVTEVO.Audio
{
    public class Buffer
    {
        int numberChannels;
        int numberSamples;
        float[][] data;

        public Buffer(int numberChannels, int numberSamples)
        {
            this.numberSamples = numberSamples;
            this.numberChannels = numberChannels;
            data = new float[numberChannels][];

            for (int i = 0; i < numberChannels; ++i)
            {
                data[i] = new float[numberSamples];
            }
        }

        public int NumberChannels
        {
            get { return numberChannels; }
        }

        public int NumberSamples
        {
            get { return numberSamples; }
        }

        public float[][] Data
        {
            get { return data; }
        }

        internal int InitStruct()
        {
            var s = new javsaudio_buffer();
            s.data = IntPtr.Zero;
            s.data_size = 0;
            s.number_channels = 0;
            s.number_samples = 0;
            s.stream_state = JAVSAUDIO_BUFFER_STREAM_STATE.JAVSAUDIO_BUFFER_STREAM_NONE;
            return 0;
        }

        /// <summary>
        /// Fills the existing arrays in place using the native channel and sample counts, so those
        /// counts must not exceed the constructed sizes; with 2 channels of 512 samples, a native
        /// count of 1024 samples makes Marshal.Copy throw.
        /// </summary>
        internal void MarshalDataFromNative(ref javsaudio_buffer buffer)
        {
            var ptrs = new IntPtr[buffer.number_channels];
            System.Runtime.InteropServices.Marshal.Copy(buffer.data, ptrs, 0, buffer.number_channels);
            for (int i = 0; i < buffer.number_channels; ++i)
            {
                System.Runtime.InteropServices.Marshal.Copy(ptrs[i], data[i], 0, buffer.number_samples);
            }
        }

        /// <summary>
        /// Uses the managed sizes instead of the native counts, so the native side must provide at
        /// least data.Length channel pointers, each with room for data[i].Length floats.
        /// </summary>
        internal void MarshalDataToNative(ref javsaudio_buffer buffer)
        {
            var ptrs = new IntPtr[data.Length];
            System.Runtime.InteropServices.Marshal.Copy(buffer.data, ptrs, 0, data.Length);
            for (int i = 0; i < data.Length; ++i)
            {
                System.Runtime.InteropServices.Marshal.Copy(data[i], 0, ptrs[i], data[i].Length);
            }
        }

        /// <summary>
        /// Allocates new arrays sized from the native counts instead of filling instance storage,
        /// which lets it run without a Buffer object.
        /// </summary>
        internal static float[][] MarshalData(ref javsaudio_buffer buffer)
        {
            var ptrs = new IntPtr[buffer.number_channels];
            System.Runtime.InteropServices.Marshal.Copy(buffer.data, ptrs, 0, buffer.number_channels);
            var data = new float[buffer.number_channels][];
            for (int i = 0; i < buffer.number_channels; ++i)
            {
               data[i] = new float[buffer.number_samples];
               System.Runtime.InteropServices.Marshal.Copy(ptrs[i], data[i], 0, buffer.number_samples);
            }
            return data;
        }
    }

}
