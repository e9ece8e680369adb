/*
 * Defines remote-info message types that share the code 0x16 and differ by a second code. They are
 * a request for remote info (0x01), the remote info reply that carries the payload (0x02), and a
 * request for remote capabilities (0x03). Each type has one constructor that builds an outgoing
 * message of a given class and one that wraps received bytes. BuildData serializes fields into the
 * payload, and ParseData reads them back in the same order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{ 
    public class RequestRemoteInfoMessage : MessageTypeBase
    {
        /// <summary>
        /// Carries no payload, so BuildData and ParseData do nothing.
        /// </summary>
        public RequestRemoteInfoMessage(Classes messageClass) : base(messageClass, 0x16, 0x01) { }
        public RequestRemoteInfoMessage(IList<byte> data) : base(data) { }
        protected override void BuildData() { }
        protected override void ParseData() { }
    }

    public class RemoteInfoMessage : MessageTypeBase
    {
        #region Members

        private Guid deviceID;
        private string remoteModelName = "";
        private Guid locationID;
        private byte version1, version2, version3;

        #endregion

        #region Properties

        public Guid DeviceID
        {
            get { return deviceID; }
            set
            {
                if (this.deviceID != value)
                {
                    deviceID = value;
                    // Each of the six property setters marks the message dirty only when the value
                    // actually changes. Assigning an equal value leaves the flag as it was.
                    this.dirty = true;
                }
            }
        }

        public string RemoteModelName
        {
            get { return remoteModelName; }
            set
            {
                if (this.remoteModelName != value)
                {
                    remoteModelName = value;
                    this.dirty = true;
                }
            }
        }

        public Guid LocationID
        {
            get { return locationID; }
            set
            {
                if (this.locationID != value)
                {
                    locationID = value;
                    this.dirty = true;
                }
            }
        }

        public byte Version1
        {
            get { return version1; }
            set
            {
                if (this.version1 != value)
                {
                    version1 = value;
                    this.dirty = true;
                }
            }
        }

        public byte Version2
        {
            get { return version2; }
            set
            {
                if (this.version2 != value)
                {
                    version2 = value;
                    this.dirty = true;
                }
            }
        }

        public byte Version3
        {
            get { return version3; }
            set
            {
                if (this.version3 != value)
                {
                    version3 = value;
                    this.dirty = true;
                }
            }
        }
        #endregion

        #region Constructors

        public RemoteInfoMessage(Classes messageClass) : base(messageClass, 0x16, 0x02) { }
        public RemoteInfoMessage(IList<byte> data) : base(data) { }

        #endregion

        /// <summary>
        /// Writes the six fields into a fresh byte list through ProtocolStream, then passes the
        /// list to SetData as the new payload. This write order is the wire format that ParseData
        /// relies on.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> bytes = new List<byte>();
            ProtocolStream stream = new ProtocolStream(bytes);
        
            stream.Write(deviceID);
            stream.Write(remoteModelName);
            stream.Write(locationID);
            stream.Write(version1);
            stream.Write(version2);
            stream.Write(version3);

            SetData(bytes);
        }

        protected override void ParseData()
        {
            // Reads into the backing fields directly, bypassing the setters and their dirty
            // marking. The order must match BuildData; any other order would misassign the GUIDs,
            // the model name and the version bytes.
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out deviceID);
            stream.Read(out remoteModelName);
            stream.Read(out locationID);
            stream.Read(out version1);
            stream.Read(out version2);
            stream.Read(out version3);
        }
    }

    public class RequestRemoteCapabilitiesMessage : MessageTypeBase
    {
         /// <summary>
         /// Like RequestRemoteInfoMessage, this request has an empty payload, and only its second
         /// code 0x03 tells the two apart.
         /// </summary>
         public RequestRemoteCapabilitiesMessage(Classes messageClass) : base(messageClass, 0x16, 0x03) { }
         public RequestRemoteCapabilitiesMessage(IList<byte> data) : base(data) { }
         protected override void BuildData() { }
         protected override void ParseData() { }
    }

}
