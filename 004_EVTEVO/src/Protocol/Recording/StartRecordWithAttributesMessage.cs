/*
 * Sends a start-record command whose payload is a list of recording attributes: a 16-bit count
 * followed by each attribute. BuildData writes this through a ProtocolStream into a byte list for
 * SetData, and ParseData reads it back from the inherited data. Adding, removing or clearing
 * entries in the list marks the message dirty through the ListChanged handler.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Recording
{
    public class StartRecordWithAttributesMessage : MessageTypeBase
    {
        #region Members
        private BindingList<RecordingAttribute> attributes;

        public IList<RecordingAttribute> Attributes
        {
            get { return attributes; }
        }
        #endregion

        #region Constructors
        public StartRecordWithAttributesMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.StartRecordWithAttributes)
        {
            attributes = new BindingList<RecordingAttribute>();
            // The handler is attached to this particular list instance, so any list that replaces
            // it must be hooked up the same way.
            attributes.ListChanged += new ListChangedEventHandler(attributes_ListChanged);
        }

        public StartRecordWithAttributesMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
            List<byte> builder = new List<byte>();
            ProtocolStream stream = new ProtocolStream(builder);

            // For example, two attributes produce the count 2 followed by two name/value pairs.
            short attCount = (short)attributes.Count;
            stream.Write(attCount);
            for (int index = 0; index < attCount; index++)
            {
                stream.Write(Attributes[index]);
            }

            SetData(builder);
        }

        protected override void ParseData()
        {
            // A fresh list is created and the handler attached again; the Add calls in the loop
            // below then raise ListChanged, so a parsed message with at least one attribute ends
            // up dirty.
            attributes = new BindingList<RecordingAttribute>();
            attributes.ListChanged += new ListChangedEventHandler(attributes_ListChanged);

            ProtocolStream stream = new ProtocolStream(data);

            short attCount = 0;
            stream.Read(out attCount);
            Attributes.Clear();
            for (int index = 0; index < attCount; index++)
            {
                RecordingAttribute att = new RecordingAttribute();
                stream.Read(att);
                Attributes.Add(att);
            }
        }

        /// <summary>
        /// This handler treats every ListChanged notification alike, whatever kind of change it
        /// reports.
        /// </summary>
        private void attributes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        #endregion
    }
}
