/*
 * Describes one on-screen title, a short number, a name and a display type id, written and read
 * through a basic type stream in that order.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class OnScreenTitle : ICustomType
    {
        private short titleNumber;

        public short TitleNumber
        {
            get
            {
                return titleNumber;
            }
            set
            {
                if (titleNumber != value)
                {
                    titleNumber = value;
                    
                }
            }
        }

        /// <summary>
        /// Empty by default, never null on a new title.
        /// </summary>
        private String titleName = "";

        public String TitleName
        {
            get
            {
                return titleName;
            }
            set
            {
                if (titleName != value)
                {
                    titleName = value;
                    
                }
            }
        }
        /// <summary>
        /// Guid.Empty until set or read; written last, after the name.
        /// </summary>
        private Guid displayTypeID;

        public Guid DisplayTypeID
        {
            get
            {
                return displayTypeID;
            }
            set
            {
                if (displayTypeID != value)
                {
                    displayTypeID = value;
                    
                }
            }
        }

        #region ICustomType Members

        /// <summary>
        /// Titles are also sent inside mixer configuration and sync data lists, so changing this
        /// order changes those records too.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(titleNumber);
            stream.Write(titleName);
            stream.Write(displayTypeID);
        }

        /// <summary>
        /// Reads by position only, mirroring Write.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out titleNumber);
            stream.Read(out titleName);
            stream.Read(out displayTypeID);
        }

        #endregion
    }
}
