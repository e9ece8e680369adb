/*
 * Carries the reason a registration was refused, as a short code and a text message. The setters
 * mark the message dirty only on change. BuildData writes the code and then the message into a
 * fresh list for SetData, and ParseData reads them back in that order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class DeviceRegistrationDeniedMessage : MessageTypeBase
    {
        private short reasonCode;

        public short ReasonCode
        {
            get { return reasonCode; }
            set
            {
                if (reasonCode != value) { reasonCode = value; dirty = true; }
            }
        }
        /// <summary>
        /// Starts empty so that BuildData has a string to write when no reason text was set.
        /// </summary>
        private string reasonMessage = "";

        public string ReasonMessage
        {
            get { return reasonMessage; }
            set
            {
                if (reasonMessage != value) { reasonMessage = value; dirty = true; }
            }
        }


        public DeviceRegistrationDeniedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number,MessageTypes.DeviceRegistrationDenied)
        {
        }

        public DeviceRegistrationDeniedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(reasonCode);
            stream.Write(reasonMessage);

            SetData(data);
        }

        /// <summary>
        /// Fills the backing fields directly, bypassing the setters and the dirty flag.
        /// </summary>
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(this.data);

            stream.Read(out reasonCode);
            stream.Read(out reasonMessage);
        }
    }
}
