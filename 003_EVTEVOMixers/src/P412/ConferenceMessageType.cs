/*
 * Names fifteen byte codes, 0 through 14, each used once. Any byte of 15 or more cast to this type
 * matches no member, and Enum.IsDefined returns false for it.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ConferenceMessageType : byte
    {
        ConferenceEnable = 0,
        ConferenceName = 1,
        ConferenceAudioInputsAttenuation = 2,
        ConferenceAudioInputsEnable = 3,
        ConferenceAudioInputGain = 4,
        ConferenceAudioOutputGain = 5,
        ConferenceLastMicrophoneOn = 6,
        ConferenceAudioDevelopment = 7,
        ConferenceUSBLeftMix = 8,
        ConferenceUSBRightMix = 9,
        EchoCancellation = 10,
        ConferenceAudioMuteOnGlobalMute = 11,
        ConferenceAudioInputMute = 12,
        ConferenceAudioOutputMute = 13,
        ConferenceOnOff = 14
    }
}
