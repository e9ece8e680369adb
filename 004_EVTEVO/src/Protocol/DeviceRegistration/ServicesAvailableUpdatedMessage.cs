/*
 * Announces the services available on a device as its Guid plus a list of service bytes. The list
 * is a BindingList whose ListChanged handler sets dirty, so editing it through ServicesAvailable
 * counts as a change, just like the ID setter. BuildData writes the Guid, a short count and each
 * byte; ParseData creates a fresh list, hooks the handler and reads the same layout back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using EVTEVO.IO;

namespace EVTEVO.Protocol.DeviceRegistration
{
    public class ServicesAvailableUpdatedMessage : MessageTypeBase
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
        private BindingList<byte> servicesAvailable;

        public IList<byte> ServicesAvailable
        {
            get { return servicesAvailable; }
        }


        public ServicesAvailableUpdatedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.DeviceRegistration.Service.Number, MessageTypes.ServicesAvailableUpdated)
        {
            servicesAvailable = new BindingList<byte>();
            servicesAvailable.ListChanged += new ListChangedEventHandler(servicesAvailable_ListChanged);
        }

        /// <summary>
        /// This constructor does not create the list itself; servicesAvailable is assigned in
        /// ParseData.
        /// </summary>
        public ServicesAvailableUpdatedMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(iD);

            // The count travels as a short ahead of the entries; for example, services 4 and 9
            // produce count 2 followed by bytes 4 and 9.
            short servicesAvailableCount = (short)servicesAvailable.Count;
            stream.Write(servicesAvailableCount);
            for (int i = 0; i < servicesAvailableCount; i++)
            {
                stream.Write(servicesAvailable[i]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // Replacing the list and attaching the handler again keeps later edits tied to the
            // dirty flag.
            servicesAvailable = new BindingList<byte>();
            servicesAvailable.ListChanged += new ListChangedEventHandler(servicesAvailable_ListChanged);

            ProtocolStream stream = new ProtocolStream(this.data);

            stream.Read(out iD);

            short servicesAvailableCount = 0;
            stream.Read(out servicesAvailableCount);

            ServicesAvailable.Clear();
            for (int i = 0; i < servicesAvailableCount; i++)
            {
                byte tmpServicesAvailable;
                stream.Read(out tmpServicesAvailable);
                ServicesAvailable.Add(tmpServicesAvailable);
            }
        }

        /// <summary>
        /// Runs on every list change, including each Add made during ParseData.
        /// </summary>
        private void servicesAvailable_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

    }
}
