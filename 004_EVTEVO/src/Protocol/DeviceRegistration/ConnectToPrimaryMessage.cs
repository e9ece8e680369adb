/*
 * Carries a Guid, an IP string and a short port for the ConnectToPrimary message type. Each setter
 * marks the message dirty only when the value really changes. BuildData serializes the three
 * fields through a ProtocolStream into a fresh byte list and hands it to SetData, and ParseData
 * reads them back from the stored data in the same order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class ConnectToPrimaryMessage : MessageTypeBase
    {
        private Guid iD;

        public Guid ID
        {
            get { return iD; }
            set
            {
                // Comparing first means that assigning the same ID again leaves dirty untouched.
                if (iD != value) { iD = value; dirty = true; }
            }
        }
        private string iP = "";

        public string IP
        {
            get { return iP; }
            set
            {
                if (iP != value) { iP = value; dirty = true; }
            }
        }
        private short port;

        public short Port
        {
            get { return port; }
            set
            {
                if (port != value) { port = value; dirty = true; }
            }
        }


        public ConnectToPrimaryMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.ConnectToPrimary)
        {
        }

        public ConnectToPrimaryMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(iD);
            stream.Write(iP);
            stream.Write(port);

            SetData(data);
        }

        /// <summary>
        /// Reads must mirror BuildData's order (ID, IP, Port); reordering either side would put
        /// values into the wrong fields.
        /// </summary>
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(this.data);

            stream.Read(out iD);
            stream.Read(out iP);
            stream.Read(out port);
        }
    }
}
