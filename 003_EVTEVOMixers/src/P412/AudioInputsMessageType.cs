/*
 * Names byte codes 0 through 10 without gaps. Casting any other byte to this type gives an unnamed
 * value rather than an error.
 */
namespace EVTEVO.Mixers.P412
{
    public enum AudioInputsMessageType : byte
    {
        AudioInputName = 0,
        InputEnables = 1,
        AudioInputGain = 2,
        AudioInputType = 3,
        VideoInputAssignment = 4,
        DefaultColor = 5,
        CommonModeGroup = 6,
        Hpf = 7,
        Lpf = 8,
        AdaptiveNoiseInterval = 9,
        InputMute = 10
    }
}
