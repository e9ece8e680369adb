/*
 * Describes one recording by its identifier, file path, start time, duration and a list of
 * name/value attributes, and serializes it through an IBasicTypeStream. Write emits the scalar
 * fields in a fixed order, then a 16-bit attribute count, then each attribute. Read consumes the
 * same sequence and replaces the list contents. The FileStarted and FileCompleted messages use it
 * as their whole payload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Recording
{
    public class RecordingData : ICustomType
    {
        #region Members
        private Guid recordingID;
        private string filePath = "";
        private DateTime startTime;
        private int duration;
        /// <summary>
        /// The list is created once in the constructor and exposed only through a getter, so
        /// callers edit its contents rather than replace it; Read clears and refills this same
        /// instance.
        /// </summary>
        private BindingList<RecordingAttribute> recordingAttributes;

        public Guid RecordingID
        {
            get { return recordingID; }
            set { 
                if (recordingID != value)
                {
                    recordingID = value;
                }
            }
        }

        public string FilePath
        {
            get { return filePath; }
            set { 
                if (filePath != value)
                {
                    filePath = value;
                }
            }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { 
                if (startTime != value)
                {
                    startTime = value;
                }
            }
        }

        public int Duration
        {
            get { return duration; }
            set { 
                if (duration != value)
                {
                    duration = value;
                }
            }
        }

        public IList<RecordingAttribute> RecordingAttributes
        {
            get { return recordingAttributes; }
        }
        #endregion

        #region Constructors
        public RecordingData()
        {
            recordingAttributes = new BindingList<RecordingAttribute>();
        }
        #endregion
        #region Data
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(recordingID);
            stream.Write(filePath);
            stream.Write(startTime);
            stream.Write(duration);
            // The count is written as a short ahead of the items; three attributes, for example,
            // give the count 3 followed by three name/value pairs.
            short attCount = (short)recordingAttributes.Count;
            stream.Write(attCount);
            for (int index = 0; index < attCount; index++)
            {
                stream.Write(RecordingAttributes[index]);
            }
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out recordingID);
            stream.Read(out filePath);
            stream.Read(out startTime);
            stream.Read(out duration);
            short attCount = 0;
            stream.Read(out attCount);
            // Clearing before the loop makes Read replace the attributes already present instead
            // of appending to them, so reading into a reused instance yields exactly the decoded
            // list.
            RecordingAttributes.Clear();
            for (int index = 0; index < attCount; index++)
            {
                RecordingAttribute ra = new RecordingAttribute();
                stream.Read(ra);
                RecordingAttributes.Add(ra);
            }
        }
        #endregion
    }
}
