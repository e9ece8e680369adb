/*
 * Names shared grid and search layouts, and in UserGuiLayout per-user layouts for logged,
 * scheduled and day views, as static strings.
 */
namespace EVTEVO.Common.Strings
{
    public class GuiLayout
    {
        public static readonly string GridLayout = "Grid Layout";
        public static readonly string SearchLayout = "Search Layout";
        public static readonly string SearchLayoutPubliser = "Search Layout (Publisher)";
    }

    /// <summary>
    /// Kept apart from GuiLayout though both hold layout names, and no value repeats across the two
    /// classes.
    /// </summary>
    public class UserGuiLayout
    {
        public static readonly string AutoLogLoggedToday = "AutoLog Logged Today";
        public static readonly string AutoLogScheduledToday = "AutoLog Scheduled Today";
        public static readonly string SchedulerDayView = "Scheduleder Day View";
        public static readonly string PublisherLoggedToday = "Publisher Logged Today";
    }
}
