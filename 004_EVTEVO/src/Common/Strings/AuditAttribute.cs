/*
 * Names the session ID audit attribute as a static read-only string.
 */
namespace EVTEVO.Common.Strings
{
    public class AuditAttribute
    {
        public static readonly string SessionID = "Session ID";
    }
}
