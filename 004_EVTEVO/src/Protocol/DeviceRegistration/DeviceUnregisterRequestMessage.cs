/*
 * Asks for a device to be unregistered and carries only its Guid. The setter flags dirty on
 * change, BuildData writes the Guid into a new byte list for SetData, and ParseData reads it back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class DeviceUnregisterRequestMessage : MessageTypeBase
    {
        private Guid iD;

        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value) { iD = value; dirty = true; }
            }
        }


        public DeviceUnregisterRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.DeviceUnregisterRequest)
        {
        }

        public DeviceUnregisterRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// The payload is the Guid alone, so ParseData reads exactly one value.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(iD);

            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(this.data);

            // Assigns the field directly and leaves dirty as it was.
            stream.Read(out iD);
        }
    }
}
