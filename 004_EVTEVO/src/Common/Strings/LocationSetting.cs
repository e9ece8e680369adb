/*
 * Names location setting types and location settings, such as the system test audit flag and the
 * default pack ID.
 */
namespace EVTEVO.Common.Strings
{
    public class LocationSettingType
    {
        public static readonly string Miscellaneous = "Miscellaneous";
    }

    public class LocationSetting
    {
        public static readonly string RunSystemTestAudit = "Run System Test Audit";
        public static readonly string DefaultPackId = "Default Pack ID";
    }
}
