/*
 * Names byte codes 0 through 13, one name per value, with no gaps or shared values. A byte above
 * 13 cast to this type matches no member, and Enum.IsDefined tells the two cases apart.
 */
namespace EVTEVO.Mixers.P412
{
    public enum AudioOutputsMessageType : byte
    {
        AudioOutputName = 0,
        OutputEnable = 1,
        AudioOutputInputAttenuation = 2,
        AudioOutputInputEnable = 3,
        AudioOutputAttenuation = 4,
        LastMicrophoneOn = 5,
        AudioConferenceInputForced = 6,
        MuteOnGlobalMuteEnable = 7,
        UsbLeftMixEnable = 8,
        UsbRightMixEnable = 9,
        DevelopmentEnable = 10,
        OutputNoiseOnMuteEnable = 11,
        OutputNoiseAttenuation = 12,
        OutputMute = 13
    }
}
