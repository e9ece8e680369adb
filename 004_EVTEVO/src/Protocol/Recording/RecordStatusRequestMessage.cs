using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Recording
{
    /// <summary>
    /// Status request of the recording service with no payload; its service and type numbers are
    /// written inline rather than taken from constants.
    /// </summary>
    public class RecordStatusRequestMessage : MessageTypeBase
    {
        public RecordStatusRequestMessage(Classes messageClass)
            : base(messageClass, 7, 1)
        {
        }

        public RecordStatusRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
}
