/*
 * Holds one session record: the master's id and name, a title, the session id and its start and
 * end times. Write sends these six values through a basic type stream in that order and Read takes
 * them back in the same order; setters store a value only when it differs.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class Session : ICustomType
    {
        #region Construction
        #endregion

        #region Public properties

        public Guid MasterId
        {
            get
            {
                return masterId;
            }
            set
            {
                if (masterId != value)
                {
                    masterId = value;
                }
            }
        }

        private Guid masterId;

        public String MasterName
        {
            get
            {
                return masterName;
            }
            set
            {
                if (masterName != value)
                {
                    masterName = value;
                }
            }
        }

        /// <summary>
        /// Strings start empty so a new session writes text values rather than null.
        /// </summary>
        private String masterName = "";

        public String Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    title = value;
                }
            }
        }

        private String title = "";

        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                }
            }
        }

        private Guid sessionId;

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                if (startTime != value)
                {
                    startTime = value;
                }
            }
        }

        /// <summary>
        /// Both times start as DateTime's default value, which is what Write sends if they are
        /// never set.
        /// </summary>
        private DateTime startTime;

        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                if (endTime != value)
                {
                    endTime = value;
                }
            }
        }

        /// <summary>
        /// No check orders the end after the start; the two are stored and sent as given.
        /// </summary>
        private DateTime endTime;

        #endregion

        #region ICustomType Members

        /// <summary>
        /// Order: master id, master name, title, session id, start time, end time.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(masterId);
            stream.Write(masterName);
            stream.Write(title);
            stream.Write(sessionId);
            stream.Write(startTime);
            stream.Write(endTime);
        }

        /// <summary>
        /// The two Guids and the two DateTimes share types, so a swap here would compile yet
        /// exchange values; keep this matched to Write.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out masterId);
            stream.Read(out masterName);
            stream.Read(out title);
            stream.Read(out sessionId);
            stream.Read(out startTime);
            stream.Read(out endTime);
        }

        #endregion

    }
}
