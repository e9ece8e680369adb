/*
 * Holds one snapshot of recording levels: channel count, sample count, duration and a list of
 * 16-bit level values. Write emits the three scalars, then a 16-bit count, then each value. Read
 * consumes the same sequence and refills the list, so the two methods must stay in step.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.RecordingLevels
{
    public class RecordingLevelData : ICustomType
    {
        #region Fields

        private byte numberOfChannels;
        private int numberOfSamples;
        private int duration;
        /// <summary>
        /// A BindingList, so list-change notifications are raised for additions and clears. Since
        /// only the constructor assigns it and LevelData is get-only, the list object itself is
        /// never replaced.
        /// </summary>
        private BindingList<short> levelData;

        #endregion 

        #region Construction

        public RecordingLevelData()
        {
            levelData = new BindingList<short>();
        }
        
        #endregion 

        #region Properties

        public byte NumberOfChannels
        {
            get { return numberOfChannels; }
            set
            {
                if (numberOfChannels != value)
                {
                    numberOfChannels = value;
                }
            }
        }

        public int NumberOfSamples
        {
            get { return numberOfSamples; }
            set
            {
                if (numberOfSamples != value)
                {
                    numberOfSamples = value;
                }
            }
        }

        public int Duration
        {
            get { return duration; }
            set
            {
                if (duration != value)
                {
                    duration = value;
                }
            }
        }

        public IList<short> LevelData
        {
            get { return levelData; }
        }
        
        #endregion 

        #region Methods

        #region ICustomType Members

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(numberOfChannels);
            stream.Write(numberOfSamples);
            stream.Write(duration);
            // Example: three levels produce one byte, two ints, the short 3, and then three
            // shorts.
            short count = (short)levelData.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(levelData[i]);
            }
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out numberOfChannels);
            stream.Read(out numberOfSamples);
            stream.Read(out duration);
            short count = 0;
            // The count is read as a short, so a value of zero or below leaves the list empty
            // after the Clear below.
            stream.Read(out count);
            // Clearing first means a reused instance holds only the values from this read, with
            // none appended to older ones.
            LevelData.Clear();
            for (int i = 0; i < count; i++)
            {
                short valueToRead;
                stream.Read(out valueToRead);
                LevelData.Add(valueToRead);
            }
        }

        #endregion 

        #endregion 
    }
}
