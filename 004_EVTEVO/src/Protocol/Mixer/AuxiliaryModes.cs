using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Message sent from mixer to server with current auxiliary mode information
    /// </summary>
    public class AuxiliaryModeMessage : MessageTypeBase
    {
        /// <summary>
        /// Each entry is one auxiliary mode state, written in list order after a 16-bit count.
        /// </summary>
        private BindingList<AuxiliaryModeStatus> auxiliaryModes;
        /// <summary>
        /// Gets the collection of auxiliary mode states
        /// </summary>
        public IList<AuxiliaryModeStatus> AuxiliaryModes
        {
            get { return auxiliaryModes; }
        }

        /// <summary>
        /// Constructor used to create an auxiliary mode message
        /// </summary>
        /// <param name="messageClass"></param>
        public AuxiliaryModeMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.AuxiliaryMode)
        {
            auxiliaryModes = new BindingList<AuxiliaryModeStatus>();
            auxiliaryModes.ListChanged += new ListChangedEventHandler(auxiliaryModes_ListChanged);
        }

        /// <summary>
        /// Constructor used to create a message from data bytes
        /// </summary>
        /// <param name="data"></param>
        public AuxiliaryModeMessage(IList<Byte> data)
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

            // The cast to Int16 limits the count to 32767; a larger list wraps negative and the
            // loop then writes no entries while the count still goes out.
            Int16 count = (short)(auxiliaryModes.Count);
            stream.Write(count);
            for (int i = 0; i < count; i++)
                stream.Write(AuxiliaryModes[i]);

            SetData(data);
        }

        /// <summary>
        /// Parses the message's data
        /// </summary>
        protected override void ParseData()
        {
            // The byte constructor leaves this field null, so parsing must create the list and
            // attach the dirty handler before anything else can use it.
            auxiliaryModes = new BindingList<AuxiliaryModeStatus>();
            auxiliaryModes.ListChanged += new ListChangedEventHandler(auxiliaryModes_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            Int16 count = 0;
            stream.Read(out count);
            // Clearing a freshly created list removes nothing, but it and each Add raise
            // ListChanged, so a parsed message ends up marked dirty.
            AuxiliaryModes.Clear();
            // A negative count from the data is not rejected; the loop simply does not run and the
            // list stays empty.
            for (int i = 0; i < count; i++)
            {
                AuxiliaryModeStatus mode = new AuxiliaryModeStatus();
                stream.Read(mode);
                AuxiliaryModes.Add(mode);
            }
        }

        /// <summary>
        /// Manages the dirty flag on list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void auxiliaryModes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }

    /// <summary>
    /// Message sent from server to mixer requesting a report of available auxiliary modes
    /// </summary>

    public class AuxiliaryModesRequestMessage : MessageTypeBase
    {
        /// <summary>
        /// Constructor used to create an auxiliary modes request message
        /// </summary>
        /// <param name="messageClass"></param>
        public AuxiliaryModesRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.AuxiliaryModesRequest)
        {
        }

        /// <summary>
        /// Constructor used to create a message from data bytes
        /// </summary>
        /// <param name="data"></param>
        public AuxiliaryModesRequestMessage(IList<Byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Builds the message's data
        /// </summary>
        protected override void BuildData()
        {
        }

        /// <summary>
        /// Parses the message's data
        /// </summary>
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Message sent from mixer to server with its current list of available auxiliary modes
    /// </summary>
    public class AuxiliaryModesMessage : MessageTypeBase
    {
        /// <summary>
        /// Holds the mixer's list of available auxiliary modes; AuxiliaryModeMessage above carries
        /// their current states, not their definitions.
        /// </summary>
        private BindingList<AuxiliaryModeInfo> auxilaryModes;
        /// <summary>
        /// Gets the collection of available auxiliary modes
        /// </summary>
        public IList<AuxiliaryModeInfo> AuxilaryModes
        {
            get { return auxilaryModes; }
        }

        /// <summary>
        /// Constructor used to create an auxiliary modes message
        /// </summary>
        /// <param name="messageClass"></param>
        public AuxiliaryModesMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.AuxiliaryModes)
        {
            auxilaryModes = new BindingList<AuxiliaryModeInfo>();
            auxilaryModes.ListChanged += new ListChangedEventHandler(auxilaryModes_ListChanged);
        }

        /// <summary>
        /// Constructor used to create a message from data bytes
        /// </summary>
        /// <param name="data"></param>
        public AuxiliaryModesMessage(IList<Byte> data)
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

            // The wire layout is a 16-bit count followed by each mode in list order, and ParseData
            // must read it back in the same order.
            Int16 count = (short)(auxilaryModes.Count);
            stream.Write(count);
            for (int i = 0; i < count; i++)
                stream.Write(AuxilaryModes[i]);

            SetData(data);
        }

        /// <summary>
        /// Parses the message's data
        /// </summary>
        protected override void ParseData()
        {
            // Recreated on every parse because the byte constructor never sets it; the handler is
            // attached again so later edits still mark the message dirty.
            auxilaryModes = new BindingList<AuxiliaryModeInfo>();
            auxilaryModes.ListChanged += new ListChangedEventHandler(auxilaryModes_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            Int16 count = 0;
            stream.Read(out count);
            // Clear and each Add raise ListChanged, so the message is dirty once parsing ends.
            AuxilaryModes.Clear();
            for (int i = 0; i < count; i++)
            {
                AuxiliaryModeInfo mode = new AuxiliaryModeInfo();
                stream.Read(mode);
                AuxilaryModes.Add(mode);
            }
        }

        /// <summary>
        /// Manages the dirty flag on list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void auxilaryModes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
}
