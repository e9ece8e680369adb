namespace EVTEVO.Mixers
{
    /// <summary>
    /// How a colour pattern step lights the microphone: a steady colour, a flash starting and
    /// ending black, or a wave up or down in brightness. The values are the step's first byte.
    /// </summary>
    public enum ColorTypes : byte
    {
        Color = 0,
        FlashBlackStartBlack = 1,
        WaveColorUp = 5,
        WaveColorDown = 6
    }

    /// <summary>
    /// The two colours a microphone shows while recording.
    /// </summary>
    public enum RecordColors : byte
    {
        Red = 0,
        Green = 1
    }
}
