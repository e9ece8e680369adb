/*
 * Defines how audio buffers move through the library: providers hand out AudioBuffers when pulled,
 * notifiers push them through an event, and filters turn one buffer into another. Outputs pull
 * from an assigned provider, and file sources add opening, closing and seeking in seconds.
 */
namespace EVTEVO.Audio
{
    public delegate void AudioBufferDelegate(AudioBuffer args);

    

    public interface IAudioSampleProvider
    {
        int NumberChannels { get; }
        int SampleRate { get; } // hertz

        AudioBuffer Read(int numSamples);
    }

    public interface IAudioSampleNotifier
    {
        int NumberChannels { get; }
        int SampleRate { get; } // hertz

        event AudioBufferDelegate BuffersReady;
    }

    public interface IAudioSampleFilter
    {
        bool Enabled { get; set; }
        /// <summary>
        /// Output is passed by ref so a filter may replace the buffer object rather than only fill
        /// it.
        /// </summary>
        void Process(AudioBuffer input, ref AudioBuffer output);
       
    
    }

    public interface IAudioOutput
    {
        IAudioSampleProvider Provider { get; set; }
    }

    public interface IAudioFileSource
    {
        double PositionSeconds { get; set; }
        double DurationSeconds { get; }

        void Open(string filename);
        void Close();
    }



}
