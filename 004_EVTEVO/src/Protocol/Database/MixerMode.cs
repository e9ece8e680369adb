/*
 * Describes one mixer mode, an id, a short number, a name and a private flag, moved through a
 * basic type stream in that order by Write and read back in the same order by Read.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class MixerMode : ICustomType
    {
        private Guid modeID;

        public Guid ModeID
        {
            get
            {
                return modeID;
            }
            set
            {
                if (modeID != value)
                {
                    modeID = value;
                    
                }
            }
        }
        private short modeNumber;

        public short ModeNumber
        {
            get
            {
                return modeNumber;
            }
            set
            {
                if (modeNumber != value)
                {
                    modeNumber = value;
                    
                }
            }
        }

        /// <summary>
        /// Empty by default so a mode created for Read, or never named, still carries a string.
        /// </summary>
        private String modeName = "";

        public String ModeName
        {
            get
            {
                return modeName;
            }
            set
            {
                if (modeName != value)
                {
                    modeName = value;
                    
                }
            }
        }
        private bool isPrivate;

        public bool IsPrivate
        {
            get
            {
                return isPrivate;
            }
            set
            {
                if (isPrivate != value)
                {
                    isPrivate = value;
                    
                }
            }
        }

        #region ICustomType Members

        /// <summary>
        /// The mixer configuration and sync data lists pass each mode to the stream in turn, so a
        /// change here changes every entry's layout inside those lists.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(modeID);
            stream.Write(modeNumber);
            stream.Write(modeName);
            stream.Write(isPrivate);
        }

        /// <summary>
        /// Assigns fields in Write's order; the bool comes last in both.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {

            stream.Read(out modeID);
            stream.Read(out modeNumber);
            stream.Read(out modeName);
            stream.Read(out isPrivate);
        }



        #endregion
    }
}
