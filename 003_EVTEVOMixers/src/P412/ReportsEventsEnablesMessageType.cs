/*
 * Names forty-one byte codes, 0 through 40, each used once with no gaps. Its numbering does not
 * follow ReportsEventsMessageType: for example, ButtonActionEventEnable is 10 here while
 * ButtonActionEvent is 5 there, so a value from one type cannot be cast to the other.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ReportsEventsEnablesMessageType : byte
    {
        /// <summary>
        /// Codes 0 and 1 are named for level reports, and codes 2 through 40 are named for events.
        /// </summary>
        AudioInputLevelsReportEnable = 0,
        AudioOutputLevelsReportEnable = 1,
        AudioTalliesEventEnable = 2,
        VideoTalliesEventEnable = 3,
        AudioInputEnableEventEnable = 4,
        AudioInGainEventEnable = 5,
        AudioOutEventEnable = 6,
        AudioOutAttenuationEventEnable = 7,
        NoiseAttenuationEventEnable = 8,
        InStatusChangeEventEnable = 9,
        ButtonActionEventEnable = 10,
        AudioInputMuteEventEnable = 11,
        TalkEventEnable = 12,
        AudioOutputMuteEventEnable = 13,
        ConferenceEnableEventEnable = 14,
        ConferenceInputMuteEventEnable = 15,
        ConferenceOutputMuteEventEnable = 16,
        RecordChannelGainEventEnable = 17,
        PrivateStatusEventEnable = 18,
        GlobalMuteEventEnable = 19,
        RecordStartStopEventEnable = 20,
        RecordStatusEventEnable = 21,
        DemoEventEnable = 22,
        NotifyEventEnable = 23,
        MicPickupPatternEventEnable = 24,
        NoiseOnMuteEventEnable = 25,
        MicIndicatorEventEnable = 26,
        VideoLockEnableEventEnable = 27,
        GlobalMuteEnableEventEnable = 28,
        DisconnectedEventEnable = 29,
        AudioInputNameEventEnable = 30,
        AudioOutputNameEventEnable = 31,
        VideoInputNameEventEnable = 32,
        VideoOutputNameEventEnable = 33,
        ConferenceNameEventEnable = 34,
        ExternalSwitcherCommFailureEventEnable = 35,
        ConferenceOnOffEventEnable = 36,
        VideoInEnableEventEnable = 37,
        VideoOutEnableEventEnable = 38,
        VideoInLockEnableEventEnable = 39,
        /// <summary>
        /// 40 is the highest code, so a byte of 41 or more cast to this type matches no member.
        /// </summary>
        VideoOutControlEnableEventEnable = 40
    }
}
