using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Mixer
{
    // Summary:
    //     Message sent from server to mixer requesting its ip address
    public class MixerConnectionRequestMessage : MessageTypeBase
    {
        // Summary:
        //     Constructor used to create a mixer connection request message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerConnectionRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerConnectionRequest)
        {
        }

        // Summary:
        //     Constructor used to create a message from data bytes
        /// <param name="data">
        /// Data used to create the message
        /// </param>
        public MixerConnectionRequestMessage(IList<Byte> data) : base(data) { }

        /// <summary>
        /// A connection request carries no payload.
        /// </summary>
        protected override void BuildData()
        {
        }

        /// <summary>
        /// No payload to read.
        /// </summary>
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Message sent from mixer to server with its ip address
    /// </summary>
    public class MixerConnectionResponseMessage : MessageTypeBase
    {        
        /// <summary>
        /// Starts as an empty string so BuildData has a string to write even before a mixer sets
        /// its address.
        /// </summary>
        private string iPAddress = "";
        public string IPAddress
        {
            get { return iPAddress; }
            set
            {
                if (iPAddress != value)
                {
                    iPAddress = value;
                    dirty = true;
                }
            }
        }

        // Summary:
        //     Constructor used to create a mixer connection response message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerConnectionResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerConnectionResponse) { }

        public MixerConnectionResponseMessage(IList<Byte> data)
            : base(data) { }

        protected override void BuildData()
        {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // The address string is the whole payload and ParseData reads it back as the only
            // value.
            stream.Write(iPAddress);

            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // Reads straight into the field and not through the setter, so the dirty flag stays as
            // it was.
            stream.Read(out iPAddress);
        }
    }
}
