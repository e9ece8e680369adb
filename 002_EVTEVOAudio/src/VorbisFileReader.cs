namespace EVTEVO.Audio
{
    /// <summary>
    /// Adapts the native Vorbis reader to the shared file-source and sample-provider interfaces.
    /// </summary>
    public class VorbisFileReader : IAudioFileSource, IAudioSampleProvider
    {
        private Reader reader;

        public VorbisFileReader()
        {
            reader = new Reader(AudioCodec.Vorbis, MediaContainer.Ogg_Multi);
        }

        public double PositionSeconds
        {
            get
            {
                return reader.GetTime();
            }
            set
            {
                // Setting the position seeks the native reader rather than storing a value.
                reader.SeekTime(value);
            }
        }

        public double DurationSeconds
        {
            get
            {
                return reader.Duration;
            }
        }

        public void Open(string filename)
        {
            // Any nonzero native result is treated as failure and surfaced as a plain exception
            // with no code.
            int result = reader.OpenFile(filename);
            if (result != 0)
            {
                throw new System.Exception("Could not open file.");
            }
        }

        public void Close()
        {
            reader.Close();
        }

        public bool EOF
        {
            get
            {
                return reader.EOF;
            }
        }

        public int NumberChannels
        {
            get
            {
                return reader.Channels;
            }
        }

        public int SampleRate
        {
            get
            {
                return reader.SampleRate;
            }
        }

        /// <summary>
        /// Copies every sample out of the native buffer into a managed AudioBuffer, so the result
        /// stays valid after the next read; the returned count may be below numSamples near end of
        /// file, and past the end the buffer is empty and marked EndOfStream.
        /// </summary>
        public AudioBuffer Read(int numSamples)
        {
            Buffer buffer = reader.Read(numSamples);
            if (buffer == null)
                return new AudioBuffer(NumberChannels, 0) { EndOfStream = true };

            AudioBuffer result = new AudioBuffer(buffer.NumberChannels, buffer.NumberSamples);
            for (int c = 0; c < buffer.NumberChannels; c++)
            {
                for (int i = 0; i < buffer.NumberSamples; i++)
                {
                    result.Channels[c].Buffer[i] = buffer.Data[c][i];
                }
            }
            return result;
        }
    }

}
