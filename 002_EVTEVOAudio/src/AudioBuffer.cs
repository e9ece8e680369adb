/*
 * Holds one fixed-length float buffer per channel, all allocated once in the constructor, and
 * applies silence or clearing to every channel in one call. BufferCount and EndOfStream are plain
 * settable values for callers; this class only resets them when it is constructed.
 */
using System;

namespace EVTEVO.Audio
{
    public class AudioBuffer
    {
        ChannelBuffer[] channels;
        public int NumberOfChannels { get; private set; }
        public int BufferSize { get; private set; }
        public int BufferCount { get; set; }
        public Boolean EndOfStream { get; set;  }

        public AudioBuffer(int numberChannels, int bufferSize)
        {
            NumberOfChannels = numberChannels;
            BufferSize = bufferSize;
            BufferCount = 0;
            channels = new ChannelBuffer[numberChannels];
            EndOfStream = false;

            for (int c = 0; c < numberChannels; c++)
            {
                channels[c] = new ChannelBuffer(bufferSize);
            }
        }

        public ChannelBuffer[] Channels
        {
            get { return channels; }
        }

        /// <summary>
        /// Zeroes every channel and marks each one as full, whereas Clear zeroes every channel and
        /// marks each one as empty.
        /// </summary>
        public void Silence()
        {
            foreach (var channel in Channels)
            {
                channel.Silence();
            }
        }

        public void Clear()
        {
            foreach (var channel in Channels) {
                channel.Clear();
            }
        }
    }
}
