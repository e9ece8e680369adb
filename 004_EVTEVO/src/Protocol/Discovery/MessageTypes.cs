namespace EVTEVO.Protocol.Discovery
{
    /// <summary>
    /// Class to hold message types.
    /// Keeping these consts separated in a class makes it to where
    /// the other namespaces can contain the same consts without conflict.
    /// </summary>
    public class MessageTypes
    {
        /// <summary>
        /// Message type for AnybodyOutThereMessage
        /// </summary>
        public const byte AnybodyOutThere = 1;

        /// <summary>
        /// Message type for AnyAtLocationMessage
        /// </summary>
        public const byte AnyAtLocation = 2;

        /// <summary>
        /// Message type for IAmHereMessage
        /// </summary>
        public const byte IAmHere = 3;

        /// <summary>
        /// Message type for IAmHere2Message
        /// </summary>
        public const byte IAmHere2 = 4;

        /// <summary>
        /// Message type for DeviceIdentifyBeginMessage
        /// </summary>
        public const byte DeviceIdentifyBegin = 5;

        /// <summary>
        /// Message type for DeviceIdentifyEndMessage
        /// </summary>
        public const byte DeviceIdentifyEnd = 6;
    }

}
