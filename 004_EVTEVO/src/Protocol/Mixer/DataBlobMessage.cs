using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Message sent from mixer to server with a mixer dependent data blob
    /// </summary>
    public class DataBlobMessage : MessageTypeBase
    {
        /// <summary>
        /// The raw bytes depend on the mixer; this message only carries them and does not interpret
        /// them.
        /// </summary>
        private BindingList<byte> blob;
        /// <summary>
        /// Gets the bytes of the data blob
        /// </summary>
        public IList<byte> Blob
        {
            get { return blob; }
        }

        /// <summary>
        /// Constructor used to create a data blob message
        /// </summary>
        /// <param name="messageClass"></param>
        public DataBlobMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.DataBlob)
        {
            blob = new BindingList<byte>();
            blob.ListChanged += new ListChangedEventHandler(blob_ListChanged);
        }

        /// <summary>
        /// Constructor used to create a message from data bytes
        /// </summary>
        /// <param name="data"></param>
        public DataBlobMessage(IList<Byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Builds the message's data
        /// </summary>
        protected override void BuildData()
        {
            List<Byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // The byte count is sent as 16 bits, so a blob over 32767 bytes wraps to a negative
            // count and no bytes are written after it.
            Int16 count = (short)(blob.Count);
            stream.Write(count);
            for (int i = 0; i < count; i++)
                stream.Write(blob[i]);

            SetData(data);
        }

        /// <summary>
        /// Parses the message's data
        /// </summary>
        protected override void ParseData()
        {
            // The byte constructor leaves the blob null, so it is created here and the dirty
            // handler attached before the bytes are added.
            blob = new BindingList<byte>();
            blob.ListChanged += new ListChangedEventHandler(blob_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            Int16 count = 0;
            stream.Read(out count);
            // Clear and every Add raise ListChanged, so the message is dirty after parsing.
            Blob.Clear();
            for (int i = 0; i < count; i++)
            {
                Byte level;
                stream.Read(out level);
                Blob.Add(level);
            }
        }

        /// <summary>
        /// Manages the dirty flag on list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void blob_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
}
