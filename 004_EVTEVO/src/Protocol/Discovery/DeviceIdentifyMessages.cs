/*
 * Defines two discovery messages that carry no payload and differ only in the type byte they
 * stamp: DeviceIdentifyBegin (5) or DeviceIdentifyEnd (6). MessageSwitch raises their events only
 * for the Notification class.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Discovery
{

    /// <summary>
    /// For beginning device identification.
    /// </summary>
    public class DeviceIdentifyBeginMessage : MessageTypeBase
    {
        public DeviceIdentifyBeginMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.DeviceIdentifyBegin) { }
        public DeviceIdentifyBeginMessage(IList<byte> data) : base(data) { }
        /// <summary>
        /// Both overrides are empty because the message has no fields. The type number alone
        /// carries the meaning, so nothing is written or read.
        /// </summary>
        protected override void BuildData() { }
        protected override void ParseData() { }
    }

    /// <summary>
    /// For ending device identification.
    /// </summary>
    public class DeviceIdentifyEndMessage : MessageTypeBase
    {
        public DeviceIdentifyEndMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Discovery.Service.Number, MessageTypes.DeviceIdentifyEnd) { }
        public DeviceIdentifyEndMessage(IList<byte> data) : base(data) { }
        protected override void BuildData() { }
        protected override void ParseData() { }
    }

}
