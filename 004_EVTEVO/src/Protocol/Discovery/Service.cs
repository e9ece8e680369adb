namespace EVTEVO.Protocol.Discovery
{
    /// <summary>
    /// This is a list of the services provided by devices
    /// so we know which ones are discovery servers
    /// </summary>
    public class Service
    {
        /// <summary>
        /// The service number of discovery
        /// </summary>
        public const byte Number = 5;
    }
    
}
