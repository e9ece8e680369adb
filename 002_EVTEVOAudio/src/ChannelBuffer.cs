/*
 * One channel of float samples plus a count of valid samples; Silence zeroes the samples and sets
 * the count to the full length, Clear zeroes them and sets it to zero.
 */
using System;

namespace EVTEVO.Audio
{
    public class ChannelBuffer
    {
        public ChannelBuffer(int size)
        {
            Buffer = new float[size];
        }
        public int BufferCount { get; set; }
        public float[] Buffer { get; set;  }

        public void Silence()
        {
            for (int i = 0; i < Buffer.Length; ++i)
            {
                Buffer[i] = 0;
            }
            BufferCount = Buffer.Length;
        }

        public void Clear()
        {
            for (int i = 0; i < Buffer.Length; ++i)
            {
                Buffer[i] = 0;
            }
            BufferCount = 0;
        }
    }
}
