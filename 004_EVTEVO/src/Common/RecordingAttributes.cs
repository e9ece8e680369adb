/*
 * Names recording attributes as const strings, which callers embed at compile time.
 */
namespace EVTEVO.Common
{
    public class RecordingAttributes
    {
        public const string SessionId = "SessionId";
        public const string Private = "Private";
    }
}
