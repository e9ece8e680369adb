/*
 * Each value equals its channel count, so a cast to int gives 2, 4 or 6. No member is 0, so the
 * default value matches no name.
 */
using System;
using System.ComponentModel;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public enum P412BackupRecordingChannels : byte
    {
        [Description("Stereo")]
        Two = 2,
        [Description("Four Channel")]
        Four = 4,
        [Description("Six Channel")]
        Six = 6
    }
}
