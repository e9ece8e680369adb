/*
 * Names preference categories and individual preference keys as static read-only strings. The
 * strings are the keys themselves, so their exact spelling, spacing and case matter, and these
 * differ from entry to entry. Because the fields are not const, a changed value reaches callers
 * without recompiling them.
 */
namespace EVTEVO.Common.Strings
{
    public class PreferenceType
    {
        /// <summary>
        /// This and LocationSettingType.Miscellaneous hold the same text, Miscellaneous, yet they
        /// are distinct fields in separate classes.
        /// </summary>
        public static readonly string AutoLogEventGridFilter = "Auto Log Event Grid Filter";
        public static readonly string AutoLogMasterGroupPartyDefaults = "Auto Log Master Group Party Defaults";
        public static readonly string SearchFilters = "Search Filters";
        public static readonly string ScheduleOptions = "Schedule Options";
        public static readonly string Prompt = "Prompt";
        public static readonly string Miscellaneous = "Miscellaneous";
        public static readonly string AutoLogLevelsDeviceSelected = "Auto Log Levels Device Selected";
        public static readonly string WebPreferences = "Web Preferences";
        public static readonly string ViewerPreferences = "Viewer Preferences";
    }

    public class Preference
    {
        // Prompt

        public static readonly string SessionFilter = "Session Filter";
        /// <summary>
        /// Unlike the title-cased keys around it, this value is in lower case after its first word.
        /// </summary>
        public static readonly string ShowSystemEvents = "Show system events";
        public static readonly string FirstFilter = "First Filter";
        public static readonly string SecondFilter = "Second Filter";
        public static readonly string ThirdFilter = "Third Filter";
        public static readonly string ShowSchedulesByOrder = "Show Schedules By Order";
        public static readonly string ShowCompletedSchedules = "Show Completed Schedules";
        /// <summary>
        /// This key has no spaces, unlike its neighbours, and must be matched in exactly that form.
        /// </summary>
        public static readonly string SendSchedulesToLog = "SendSchedulesToLog";
        public static readonly string StartOverRecordingMaster = "Start Over Recording Master";
        public static readonly string AskToStopRecording = "Ask To Stop Recording";
        public static readonly string AskToStopRecordingWhenClosing = "Ask To Stop Recording When Closing";
        public static readonly string AutoIncrementScheduleSelection = "Auto Increment Schedule Selection";
        public static readonly string ShowQuickEventNotesControl = "Show Quick Event Notes Control";

        public static readonly string DefaultDepartment = "Default Department";
        public static readonly string AutoNameMaster = "Auto Name Master";

        /// <summary>
        /// This key and the next five repeat their field names exactly, with no spaces.
        /// </summary>
        public static readonly string RecentlyViewedSessions = "RecentlyViewedSessions";

        public static readonly string NumberOfRecentlyViewed = "NumberOfRecentlyViewed";
        public static readonly string NumberOfRecentActivity = "NumberOfRecentActivity";
        public static readonly string NumberOfSearchResults = "NumberOfSearchResults";
        public static readonly string EnableBrowserBasedPlayback = "EnableBrowserBasedPlayback";
        public static readonly string LastSearchLink = "LastSearchLink";
        /// <summary>
        /// The keys return to the spaced, title-cased form from here.
        /// </summary>
        public static readonly string IncludePartiesOnScheduleReport = "Include Parties On Schedule Report";
        public static readonly string ReviewWindowSize = "Review Window Size";
    }
}
