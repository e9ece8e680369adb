/*
 * Answers an unregister request with the device Guid and a success flag. The setters mark the
 * message dirty only when a value differs. BuildData writes the Guid and then the flag into a new
 * byte list for SetData, and ParseData reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class DeviceUnregisterSuccessMessage : MessageTypeBase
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
        private bool succeeded;

        public bool Succeeded
        {
            get { return succeeded; }
            set
            {
                // Assigning the same flag again does not mark the message dirty.
                if (succeeded != value) { succeeded = value; dirty = true; }
            }
        }


        public DeviceUnregisterSuccessMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.DeviceUnregisterSuccess)
        {
        }

        public DeviceUnregisterSuccessMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(iD);
            stream.Write(succeeded);

            SetData(data);
        }

        /// <summary>
        /// The order must match BuildData: the Guid first, then the bool.
        /// </summary>
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(this.data);

            stream.Read(out iD);
            stream.Read(out succeeded);
        }
    }
}
