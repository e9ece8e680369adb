using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// Tells the media device which media to load.
    /// </summary>
    public class LoadMediaMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// Written first in the payload, ahead of the date range.
        /// </summary>
        private Guid controlingId;
        /// <summary>
        /// identifies the guid of the controlling device to send back play status updates to
        /// </summary>
        public Guid ControlingId
        {
            get { return controlingId; }
            set
            {
                if (controlingId != value)
                {
                    controlingId = value;
                    dirty = true;
                }
            }
        }


        /// <summary>
        /// Left unset, this is default(DateTime), which is DateTime.MinValue, and that value is
        /// still written.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// If this value is set, it limits the search for media to those that contain date information
        /// and are contained within the range.
        /// </summary>
        public DateTime Start
        {
            get { return start; }
            set
            {
                if (start != value)
                {
                    start = value;
                    dirty = true;
                }
            }
        }


        private DateTime end;
        /// <summary>
        /// If this value is set, it limits the search for media to those that contain date information
        /// and are contained within the range.
        /// </summary>
        public DateTime End
        {
            get { return end; }
            set
            {
                if (end != value)
                {
                    end = value;
                    dirty = true;
                }
            }
        }


        /// <summary>
        /// Exposed only as IList. The ListChanged handler marks the message dirty when the list
        /// itself changes.
        /// </summary>
        private BindingList<MediaAttribute> attributeLimitations;

        /// <summary>
        /// Any media file attached that contain this attribute will
        /// override all other preferences except the must have attribute
        /// </summary>
        public IList<MediaAttribute> AttributeLimitations
        {
            get { return attributeLimitations; }
        }

        private MediaAttribute mustHaveAttribute;

        /// <summary>
        /// Even if this is set, any must have attributes will always be preferred.
        /// This is used if there is NO media file and a camera file is being loaded
        /// to make sure this one attribute does not override every other possible option
        /// </summary>
        public MediaAttribute MustHaveAttribute
        {
            get { return mustHaveAttribute; }
            set
            {
                if (mustHaveAttribute != value)
                {
                    mustHaveAttribute = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a LoadMediaMessage of the specified message class
        /// </summary>
        public LoadMediaMessage(Classes messageClass)
            : base(messageClass, 13, 1)
        {
            // Only this constructor creates the list and the must-have attribute. The data
            // constructor relies on ParseData to create both.
            attributeLimitations = new BindingList<MediaAttribute>();
            attributeLimitations.ListChanged += new ListChangedEventHandler(attributeLimitations_ListChanged);

            // BuildData writes this object unconditionally, so it must not be left null.
            mustHaveAttribute = new MediaAttribute();
        }

        /// <summary>
        /// Constructs a LoadMediaMessage as a result of reading the specified data
        /// </summary>
        public LoadMediaMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The layout is the controlling id, start, end, a short count, that many attributes,
            // then the must-have attribute. ParseData must follow the same order.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // controlingId
            stream.Write(controlingId);
            // Start
            stream.Write(start);
            // End
            stream.Write(end);
            // AttributeLimitations count
            short count = (short)attributeLimitations.Count;
            // The count is written as a short ahead of the attributes it describes.
            stream.Write(count);
            // AttributeLimitations
            for (int i = 0; i < count; ++i)
            {
                stream.Write(AttributeLimitations[i]);
            }
            // MustHaveAttribute
            stream.Write(mustHaveAttribute);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            // Reset attribute limitations
            attributeLimitations = new BindingList<MediaAttribute>();
            // A fresh list and attribute replace any from an earlier parse, so repeated parses
            // never accumulate entries.
            attributeLimitations.ListChanged += new ListChangedEventHandler(attributeLimitations_ListChanged);
            // Needed because stream.Read is handed an existing MediaAttribute to fill rather than
            // assigning one through out.
            mustHaveAttribute = new MediaAttribute();

            ProtocolStream stream = new ProtocolStream(data);

            // controlingId
            stream.Read(out controlingId);
            // Start
            stream.Read(out start);
            // End
            stream.Read(out end);
            // AttributeLimitations count
            short count = 0;
            stream.Read(out count);
            // AttributeLimitations
            AttributeLimitations.Clear();
            for (int i = 0; i < count; ++i)
            {
                // A new attribute for each entry. Reusing one object would leave every list slot
                // pointing at the same attribute.
                MediaAttribute attrib = new MediaAttribute();
                stream.Read(attrib);
                AttributeLimitations.Add(attrib);
            }
            // MustHaveAttribute
            stream.Read(mustHaveAttribute);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the ListChanged event of the attributeLimitations list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void attributeLimitations_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to the attribute list counts as a change to the message.
            dirty = true;
        }

        #endregion
    }

}
