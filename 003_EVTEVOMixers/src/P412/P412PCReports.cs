/*
 * Turns a report-settings struct into boolean properties, one for each event or report flag and
 * each of two destinations. Every flag field is a byte array indexed by destination. The
 * plain-named properties read slot PC, and those ending in Ext read slot Ext of the same array.
 * The two property sets cover the same 41 arrays in the same order, and toggling one destination
 * leaves the other untouched. GetStruct returns the struct to internal callers.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412PCReports
    {
        P412PCReportsStruct mStruct;

        /// <summary>
        /// These are the slot indices used with every flag array below. Swapping their values would
        /// swap which property set controls which destination.
        /// </summary>
        private const int PC = 0;
        private const int Ext = 1;

        /// <summary>
        /// A stored byte of 1 reads true, while a byte of 2 or 255 reads false. Assigning that
        /// false back stores 0, so any other nonzero byte is lost on a read-then-write.
        /// </summary>
        public bool AudioInLevelsReportEnable
        {
            get { return mStruct.AudioInLevelsReportEnable[PC] == 1; }
            set { mStruct.AudioInLevelsReportEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// Audio and video tallies use separate arrays, so enabling one leaves the other as it was.
        /// </summary>
        public bool AudioTalliesEventEnable
        {
            get { return mStruct.AudioTalliesEventEnable[PC] == 1; }
            set { mStruct.AudioTalliesEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool VideoTalliesEventEnable
        {
            get { return mStruct.VideoTalliesEventEnable[PC] == 1; }
            set { mStruct.VideoTalliesEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioInEnableEventEnable
        {
            get { return mStruct.AudioInEnableEventEnable[PC] == 1; }
            set { mStruct.AudioInEnableEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// Each property in this class owns a different array, so the only properties that share an
        /// array are each PC property and its Ext twin.
        /// </summary>
        public bool AudioInGainEventEnable
        {
            get { return mStruct.AudioInGainEventEnable[PC] == 1; }
            set { mStruct.AudioInGainEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }
        
        public bool AudioOutEnableEventEnable
        {
            get { return mStruct.AudioOutEnableEventEnable[PC] == 1; }
            set { mStruct.AudioOutEnableEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutLevelsReportEnable
        {
            get { return mStruct.AudioOutLevelsReportEnable[PC] == 1; }
            set { mStruct.AudioOutLevelsReportEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutAttenuationEventEnable
        {
            get { return mStruct.AudioOutAttenuationEventEnable[PC] == 1; }
            set { mStruct.AudioOutAttenuationEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool NoiseAttenuationEventEnable
        {
            get { return mStruct.NoiseAttenuationEventEnable[PC] == 1; }
            set { mStruct.NoiseAttenuationEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool ButtonActionEventEnable
        {
            get { return mStruct.ButtonActionEventEnable[PC] == 1; }
            set { mStruct.ButtonActionEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// Named as a report, but it reads the AudioInputMuteEventEnable array. Its Ext twin below
        /// does the same.
        /// </summary>
        public bool AudioInputMuteReportEnable
        {
            get { return mStruct.AudioInputMuteEventEnable[PC] == 1; }
            set { mStruct.AudioInputMuteEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool TalkEventEnable
        {
            get { return mStruct.TalkEventEnable[PC] == 1; }
            set { mStruct.TalkEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }
        
        public bool AudioOutputMuteEventEnable
        {
            get { return mStruct.AudioOutputMuteEventEnable[PC] == 1; }
            set { mStruct.AudioOutputMuteEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// The three Conference enable and mute properties here read arrays whose field names
        /// differ from the property names. ConferenceNameEventEnable and ConferenceOnOffEventEnable
        /// further down read arrays that match their names.
        /// </summary>
        public bool ConferenceEnableEventEnable
        {
            get { return mStruct.SkypeEnableEventEnable[PC] == 1; }
            set { mStruct.SkypeEnableEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool ConferenceInputMuteEventEnable
        {
            get { return mStruct.SkypeInputMuteEventEnable[PC] == 1; }
            set { mStruct.SkypeInputMuteEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool ConferenceOutputMuteEventEnable
        {
            get { return mStruct.SkypeOutputMuteEventEnable[PC] == 1; }
            set { mStruct.SkypeOutputMuteEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool RecordChannelGainEventEnable
        {
            get { return mStruct.RecordChannelGainEventEnable[PC] == 1; }
            set { mStruct.RecordChannelGainEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        public bool PrivateStatusEventEnable
        {
            get { return mStruct.PrivateStatusEventEnable[PC] == 1; }
            set { mStruct.PrivateStatusEventEnable[PC] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// From here on, the setters cast the conditional result as (byte)(value ? 1 : 0). This
        /// stores the same 1 or 0 as the form used above.
        /// </summary>
        public bool GlobalMuteEventEnable
        {
            get { return mStruct.GlobalMuteEventEnable[PC] == 1; }
            set { mStruct.GlobalMuteEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// RecordStartStopEventEnable and RecordStatusEventEnable, just below, are separate arrays
        /// and can be set independently.
        /// </summary>
        public bool RecordStartStopEventEnable
        {
            get { return mStruct.RecordStartStopEventEnable[PC] == 1; }
            set { mStruct.RecordStartStopEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool RecordStatusEventEnable
        {
            get { return mStruct.RecordStatusEventEnable[PC] == 1; }
            set { mStruct.RecordStatusEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool InStatusChangeEventEnable
        {
            get { return mStruct.InStatusChangeEventEnable[PC] == 1; }
            set { mStruct.InStatusChangeEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// These Demo and Notify flags are independent of the Demo and Notify indicator settings in
        /// P412MicrophoneSettings, and nothing in this class links them.
        /// </summary>
        public bool DemoEventEnable
        {
            get { return mStruct.DemoEventEnable[PC] == 1; }
            set { mStruct.DemoEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool NotifyEventEnable
        {
            get { return mStruct.NotifyEventEnable[PC] == 1; }
            set { mStruct.NotifyEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool MicPickupPatternEventEnable
        {
            get { return mStruct.MicPickupPatternEventEnable[PC] == 1; }
            set { mStruct.MicPickupPatternEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool NoiseOnMuteReportEnable
        {
            get { return mStruct.NoiseOnMuteReportEnable[PC] == 1; }
            set { mStruct.NoiseOnMuteReportEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// The name is plural, but like every other property it reads a single byte of
        /// MicIndicatorEventEnable.
        /// </summary>
        public bool MicIndicatorEventEnables
        {
            get { return mStruct.MicIndicatorEventEnable[PC] == 1; }
            set { mStruct.MicIndicatorEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// VideoLockEnableEventEnable and VideoInLockEnableEventEnable, used further down, are
        /// separate arrays. Setting this one leaves the other flag as it was.
        /// </summary>
        public bool VideoLockEnableEventEnable
        {
            get { return mStruct.VideoLockEnableEventEnable[PC] == 1; }
            set { mStruct.VideoLockEnableEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// This is not the same flag as GlobalMuteEventEnable, because each uses its own array.
        /// </summary>
        public bool GlobalMuteEnableEventEnable
        {
            get { return mStruct.GlobalMuteEnableEventEnable[PC] == 1; }
            set { mStruct.GlobalMuteEnableEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool DisconnectedEventEnable
        {
            get { return mStruct.DisconnectedEventEnable[PC] == 1; }
            set { mStruct.DisconnectedEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Each of the five name-event flags that follow has its own array. Enabling audio input
        /// name events does not enable the output, video or conference ones.
        /// </summary>
        public bool AudioInputNameEventEnable
        {
            get { return mStruct.AudioInputNameEventEnable[PC] == 1; }
            set { mStruct.AudioInputNameEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool AudioOutputNameEventEnable
        {
            get { return mStruct.AudioOutputNameEventEnable[PC] == 1; }
            set { mStruct.AudioOutputNameEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool VideoInputNameEventEnable
        {
            get { return mStruct.VideoInputNameEventEnable[PC] == 1; }
            set { mStruct.VideoInputNameEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool VideoOutputNameEventEnable
        {
            get { return mStruct.VideoOutputNameEventEnable[PC] == 1; }
            set { mStruct.VideoOutputNameEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool ConferenceNameEventEnable
        {
            get { return mStruct.ConferenceNameEventEnable[PC] == 1; }
            set { mStruct.ConferenceNameEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Ext here belongs to the field name, not to the slot. This property still reads slot PC,
        /// and its slot-Ext twin is ExtSwitcherFailureEventEnableExt.
        /// </summary>
        public bool ExtSwitcherFailureEventEnable
        {
            get { return mStruct.ExtSwitcherFailureEventEnable[PC] == 1; }
            set { mStruct.ExtSwitcherFailureEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool ConferenceOnOffEventEnable
        {
            get { return mStruct.ConferenceOnOffEventEnable[PC] == 1; }
            set { mStruct.ConferenceOnOffEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Video input enable and video output enable use separate arrays, and neither one is
        /// VideoOutControlEventEnable.
        /// </summary>
        public bool VideoInEnableEventEnable
        {
            get { return mStruct.VideoInEnableEventEnable[PC] == 1; }
            set { mStruct.VideoInEnableEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool VideoOutEnableEventEnable
        {
            get { return mStruct.VideoOutEnableEventEnable[PC] == 1; }
            set { mStruct.VideoOutEnableEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        public bool VideoInLockEnableEventEnable
        {
            get { return mStruct.VideoInLockEnableEventEnable[PC] == 1; }
            set { mStruct.VideoInLockEnableEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// This is the last of the slot-PC flags. The properties that follow repeat the same
        /// arrays, in the same order, at slot Ext.
        /// </summary>
        public bool VideoOutControlEventEnable
        {
            get { return mStruct.VideoOutControlEventEnable[PC] == 1; }
            set { mStruct.VideoOutControlEventEnable[PC] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Reads slot 1 of the same array as AudioInLevelsReportEnable, so the two can differ. For
        /// example, an array holding {1, 0} makes the PC property true and this one false.
        /// </summary>
        public bool AudioInLevelsReportEnableExt
        {
            get { return mStruct.AudioInLevelsReportEnable[Ext] == 1; }
            set { mStruct.AudioInLevelsReportEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioTalliesEventEnableExt
        {
            get { return mStruct.AudioTalliesEventEnable[Ext] == 1; }
            set { mStruct.AudioTalliesEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// Slot Ext of the video tallies array, independent of AudioTalliesEventEnableExt.
        /// </summary>
        public bool VideoTalliesEventEnableExt
        {
            get { return mStruct.VideoTalliesEventEnable[Ext] == 1; }
            set { mStruct.VideoTalliesEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioInEnableEventEnableExt
        {
            get { return mStruct.AudioInEnableEventEnable[Ext] == 1; }
            set { mStruct.AudioInEnableEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioInGainEventEnableExt
        {
            get { return mStruct.AudioInGainEventEnable[Ext] == 1; }
            set { mStruct.AudioInGainEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutEnableEventEnableExt
        {
            get { return mStruct.AudioOutEnableEventEnable[Ext] == 1; }
            set { mStruct.AudioOutEnableEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutLevelsReportEnableExt
        {
            get { return mStruct.AudioOutLevelsReportEnable[Ext] == 1; }
            set { mStruct.AudioOutLevelsReportEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutAttenuationEventEnableExt
        {
            get { return mStruct.AudioOutAttenuationEventEnable[Ext] == 1; }
            set { mStruct.AudioOutAttenuationEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool NoiseAttenuationEventEnableExt
        {
            get { return mStruct.NoiseAttenuationEventEnable[Ext] == 1; }
            set { mStruct.NoiseAttenuationEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool ButtonActionEventEnableExt
        {
            get { return mStruct.ButtonActionEventEnable[Ext] == 1; }
            set { mStruct.ButtonActionEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// Like its PC twin, this reads AudioInputMuteEventEnable despite the word Report in its
        /// name.
        /// </summary>
        public bool AudioInputMuteReportEnableExt
        {
            get { return mStruct.AudioInputMuteEventEnable[Ext] == 1; }
            set { mStruct.AudioInputMuteEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool TalkEventEnableExt
        {
            get { return mStruct.TalkEventEnable[Ext] == 1; }
            set { mStruct.TalkEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool AudioOutputMuteEventEnableExt
        {
            get { return mStruct.AudioOutputMuteEventEnable[Ext] == 1; }
            set { mStruct.AudioOutputMuteEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// This and the two mute properties after it use the same differently named arrays as their
        /// PC twins, here at slot Ext.
        /// </summary>
        public bool ConferenceEnableEventEnableExt
        {
            get { return mStruct.SkypeEnableEventEnable[Ext] == 1; }
            set { mStruct.SkypeEnableEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool ConferenceInputMuteEventEnableExt
        {
            get { return mStruct.SkypeInputMuteEventEnable[Ext] == 1; }
            set { mStruct.SkypeInputMuteEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool ConferenceOutputMuteEventEnableExt
        {
            get { return mStruct.SkypeOutputMuteEventEnable[Ext] == 1; }
            set { mStruct.SkypeOutputMuteEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool RecordChannelGainEventEnableExt
        {
            get { return mStruct.RecordChannelGainEventEnable[Ext] == 1; }
            set { mStruct.RecordChannelGainEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        public bool PrivateStatusEventEnableExt
        {
            get { return mStruct.PrivateStatusEventEnable[Ext] == 1; }
            set { mStruct.PrivateStatusEventEnable[Ext] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// From here on, the setters write (byte)(value ? 1 : 0), giving the same bytes as the form
        /// above.
        /// </summary>
        public bool GlobalMuteEventEnableExt
        {
            get { return mStruct.GlobalMuteEventEnable[Ext] == 1; }
            set { mStruct.GlobalMuteEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool RecordStartStopEventEnableExt
        {
            get { return mStruct.RecordStartStopEventEnable[Ext] == 1; }
            set { mStruct.RecordStartStopEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Slot Ext of RecordStatusEventEnable, separate from RecordStartStopEventEnableExt above
        /// it.
        /// </summary>
        public bool RecordStatusEventEnableExt
        {
            get { return mStruct.RecordStatusEventEnable[Ext] == 1; }
            set { mStruct.RecordStatusEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool InStatusChangeEventEnableExt
        {
            get { return mStruct.InStatusChangeEventEnable[Ext] == 1; }
            set { mStruct.InStatusChangeEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool DemoEventEnableExt
        {
            get { return mStruct.DemoEventEnable[Ext] == 1; }
            set { mStruct.DemoEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool NotifyEventEnableExt
        {
            get { return mStruct.NotifyEventEnable[Ext] == 1; }
            set { mStruct.NotifyEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool MicPickupPatternEventEnableExt
        {
            get { return mStruct.MicPickupPatternEventEnable[Ext] == 1; }
            set { mStruct.MicPickupPatternEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool NoiseOnMuteReportEnableExt
        {
            get { return mStruct.NoiseOnMuteReportEnable[Ext] == 1; }
            set { mStruct.NoiseOnMuteReportEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// A single flag despite the plural name, read from slot Ext.
        /// </summary>
        public bool MicIndicatorEventEnablesExt
        {
            get { return mStruct.MicIndicatorEventEnable[Ext] == 1; }
            set { mStruct.MicIndicatorEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoLockEnableEventEnableExt
        {
            get { return mStruct.VideoLockEnableEventEnable[Ext] == 1; }
            set { mStruct.VideoLockEnableEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool GlobalMuteEnableEventEnableExt
        {
            get { return mStruct.GlobalMuteEnableEventEnable[Ext] == 1; }
            set { mStruct.GlobalMuteEnableEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Slot Ext of DisconnectedEventEnable. Setting this leaves DisconnectedEventEnable at slot
        /// PC unchanged.
        /// </summary>
        public bool DisconnectedEventEnableExt
        {
            get { return mStruct.DisconnectedEventEnable[Ext] == 1; }
            set { mStruct.DisconnectedEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool AudioInputNameEventEnableExt
        {
            get { return mStruct.AudioInputNameEventEnable[Ext] == 1; }
            set { mStruct.AudioInputNameEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool AudioOutputNameEventEnableExt
        {
            get { return mStruct.AudioOutputNameEventEnable[Ext] == 1; }
            set { mStruct.AudioOutputNameEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoInputNameEventEnableExt
        {
            get { return mStruct.VideoInputNameEventEnable[Ext] == 1; }
            set { mStruct.VideoInputNameEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoOutputNameEventEnableExt
        {
            get { return mStruct.VideoOutputNameEventEnable[Ext] == 1; }
            set { mStruct.VideoOutputNameEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool ConferenceNameEventEnableExt
        {
            get { return mStruct.ConferenceNameEventEnable[Ext] == 1; }
            set { mStruct.ConferenceNameEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Reads slot Ext of ExtSwitcherFailureEventEnable. The first Ext is part of the field
        /// name, and the second picks the slot.
        /// </summary>
        public bool ExtSwitcherFailureEventEnableExt
        {
            get { return mStruct.ExtSwitcherFailureEventEnable[Ext] == 1; }
            set { mStruct.ExtSwitcherFailureEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool ConferenceOnOffEventEnableExt
        {
            get { return mStruct.ConferenceOnOffEventEnable[Ext] == 1; }
            set { mStruct.ConferenceOnOffEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoInEnableEventEnableExt
        {
            get { return mStruct.VideoInEnableEventEnable[Ext] == 1; }
            set { mStruct.VideoInEnableEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoOutEnableEventEnableExt
        {
            get { return mStruct.VideoOutEnableEventEnable[Ext] == 1; }
            set { mStruct.VideoOutEnableEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        public bool VideoInLockEnableEventEnableExt
        {
            get { return mStruct.VideoInLockEnableEventEnable[Ext] == 1; }
            set { mStruct.VideoInLockEnableEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// The last slot-Ext flag, mirroring VideoOutControlEventEnable.
        /// </summary>
        public bool VideoOutControlEventEnableExt
        {
            get { return mStruct.VideoOutControlEventEnable[Ext] == 1; }
            set { mStruct.VideoOutControlEventEnable[Ext] = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Keeps the struct as given. Copying a struct copies its array references, so the flag
        /// arrays are the caller's arrays and every setter here also changes them.
        /// </summary>
        internal P412PCReports(P412PCReportsStruct theStruct)
        {
            mStruct = theStruct;

        }
        
        /// <summary>
        /// Starts from the values GetDefault returns for the arguments 0 and 0.
        /// </summary>
        public P412PCReports()
            : this(P412PCReportsStruct.GetDefault(0, 0))
        {
        }

        /// <summary>
        /// Returns a copy of the struct whose arrays are still shared with this object. Setting a
        /// property after this call also changes the returned struct's flags.
        /// </summary>
        internal P412PCReportsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
