namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Defines the service number for mixer messages
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Service number for mixer protocol
        /// </summary>
        public const byte Number = 11;
    }
}
