/*
 * Message type codes for digital signage: alert and clear.
 */
namespace EVTEVO.Protocol.DigitalSignage
{
    public class MessageTypes
    {
        #region Constants

        public const byte Alert = 1;
        public const byte Clear = 2;
        #endregion
    }
}
