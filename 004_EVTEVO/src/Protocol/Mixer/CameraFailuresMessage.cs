using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Message sent from mixer to server with camera failure data
    /// </summary>
    public class CameraFailuresMessage : MessageTypeBase
    {
        /// <summary>
        /// The list is a BindingList so that any add, remove or item change raises ListChanged,
        /// which is how this message learns it has become dirty.
        /// </summary>
        private BindingList<FailureStatus> cameraFailures;
        /// <summary>
        /// Gets the collection of camera failures
        /// </summary>
        public IList<FailureStatus> CameraFailures
        {
            get { return cameraFailures; }
        }

        /// <summary>
        /// Constructor used to create a camera failures message
        /// </summary>
        /// <param name="messageClass"></param>
        public CameraFailuresMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.CameraFailures)
        {
            cameraFailures = new BindingList<FailureStatus>();
            cameraFailures.ListChanged += new ListChangedEventHandler(cameraFailures_ListChanged);
        }

        /// <summary>
        /// Constructor used to create a message from data bytes
        /// </summary>
        /// <param name="data"></param>
        public CameraFailuresMessage(IList<Byte> data)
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

            // The count goes on the wire as a 16-bit value, so a list longer than 32767 entries
            // wraps negative when cast; for example 40000 becomes -25536 and the loop below then
            // writes nothing.
            Int16 count = (short)(cameraFailures.Count);
            stream.Write(count);
            for (int i = 0; i < count; i++)
                stream.Write(CameraFailures[i]);

            SetData(data);
        }

        /// <summary>
        /// Parses the message's data
        /// </summary>
        protected override void ParseData()
        {
            // The list is recreated here because the constructor that takes bytes never creates
            // it, and the handler must be attached again so later edits still set the dirty flag.
            cameraFailures = new BindingList<FailureStatus>();
            cameraFailures.ListChanged += new ListChangedEventHandler(cameraFailures_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            Int16 count = 0;
            stream.Read(out count);
            // Clear runs on a list that was just created, so it removes nothing; it raises
            // ListChanged, as do the Adds below, which leaves the message dirty after parsing.
            CameraFailures.Clear();
            // A zero or negative count read from the data gives an empty list.
            for (int i = 0; i < count; i++)
            {
                FailureStatus failure = new FailureStatus();
                stream.Read(failure);
                CameraFailures.Add(failure);
            }
        }

        /// <summary>
        /// Manages the dirty flag on list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cameraFailures_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
}
