namespace EVTEVO.Mixers.Nimble
{
    /// <summary>
    /// Microphone preamplifier gain; a line input always reads as _0dB.
    /// </summary>
    public enum NimblePreampGains : byte
    {
        _0dB = 0,
        _28dB = 1
    }

    /// <summary>
    /// What a microphone's button does.
    /// </summary>
    public enum NimbleMicActions : byte
    {
        HoldToMute = 0,
        PushToMute = 1,
        HoldToTalk = 2,
        PushToTalk = 3
    }

    /// <summary>
    /// The indicator flags of a microphone, in the order NimbleMicrophoneSettings holds them; the
    /// combined indicator is the record indicator.
    /// </summary>
    public enum MicrophoneIndicatorIDs : byte
    {
        CombinedIndicator = 0,
        MuteIndicator = 1,
        TalkIndicator = 2,
        DisconnectedIndicator = 3,
        ButtonOptionIndicator = 4,
        NotifyIndicator = 5
    }

    /// <summary>
    /// The LED patterns, in the order NimbleMicrophoneIndicators holds them.
    /// </summary>
    public enum MicLEDPatternIDs : byte
    {
        Record = 0,
        Mute = 1,
        Talk = 2,
        Disconnected = 3,
        Option = 4,
        Demo = 5,
        Notify = 6
    }

    /// <summary>
    /// The buzzer patterns, in the order NimbleBuzzerIndicators holds them.
    /// </summary>
    public enum BuzzerPatternIDs : byte
    {
        RecordStart = 0,
        RecordStop = 1,
        Error = 2,
        Disconnected = 3
    }
}
