/*
 * Event arguments that carry one RecordingLevelData value, set once in the constructor and exposed
 * read-only as LevelData.
 */
using System;
using EVTEVO.Protocol.RecordingLevels;

namespace EVTEVO.Networking.Services
{
    public class RecorderLevelUpdateEventArgs : EventArgs
    {
        RecordingLevelData leveldata;

        public RecorderLevelUpdateEventArgs(RecordingLevelData s)
        {
            leveldata = s;
        }

        public RecordingLevelData LevelData
        {
            get { return leveldata; }
        }
    }
}
