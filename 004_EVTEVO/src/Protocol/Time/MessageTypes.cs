/*
 * Message type codes for the time service: time request and time.
 */
namespace EVTEVO.Protocol.Time
{
    public class MessageTypes
    {
        #region Constants

        public const byte RequestTime = 1;
        public const byte Time = 2;
        #endregion
    }
}
