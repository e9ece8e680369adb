/*
 * Defines a fieldless device-registration message: one constructor stamps the service number and
 * the BecomeNewPrimary type, and the other rebuilds the message from received bytes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class BecomeNewPrimaryMessage : MessageTypeBase
    {
        public BecomeNewPrimaryMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.BecomeNewPrimary)
        {
        }

        public BecomeNewPrimaryMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// The message declares no fields, so there is nothing to serialize here or to parse in
        /// ParseData.
        /// </summary>
        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
}
