using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Mixer
{
    // Summary:
    //     Message sent from server to mixer requesting a reboot of the mixer
    public class MixerRebootRequestMessage : MessageTypeBase
    {
        // Summary:
        //     Constructor used to create a mixer reboot request message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerRebootRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerRebootRequest)
        {
        }

        // Summary:
        //     Constructor used to create a message from data bytes
        /// <param name="data">
        /// Data used to create the message
        /// </param>
        public MixerRebootRequestMessage(IList<Byte> data) : base(data) { }

        /// <summary>
        /// A reboot request has no payload, so nothing is written.
        /// </summary>
        protected override void BuildData()
        {
        }

        /// <summary>
        /// With no payload there is nothing to read back.
        /// </summary>
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Message sent from mixer to server with the status of a reboot request
    /// </summary>
    public class MixerRebootResponseMessage : MessageTypeBase
    {
        private bool rebootStatus;
        /// <summary>
        /// Set by the mixer in its reply to a reboot request; the single flag is the whole payload.
        /// </summary>
        public bool RebootStatus
        {
            get { return rebootStatus; }
            set
            {
                if (rebootStatus != value)
                {
                    rebootStatus = value;
                    dirty = true;
                }
            }
        }

        // Summary:
        //     Constructor used to create a mixer reboot response message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerRebootResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerRebootResponse) { }

        public MixerRebootResponseMessage(IList<Byte> data)
            : base(data) { }

        protected override void BuildData()
        {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // The payload is just this one flag, and ParseData reads it back as the only value.
            stream.Write(rebootStatus);

            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // Reads straight into the field and not through the setter, so parsing does not change
            // the dirty flag.
            stream.Read(out rebootStatus);
        }
    }
}
