/*
 * Names nine byte values, 0 through 8, and gives each a Description attribute. The attribute text,
 * read through System.ComponentModel, is a display label that can differ from the member name, as
 * with DisconnectedError.
 */
using System;
using System.ComponentModel;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public enum ColorPatterns : byte
    {
        [Description("Record")]
        Record = 0,
        [Description("Mute")]
        Mute = 1,
        [Description("Talk")]
        Talk = 2,
        [Description("Disconnected / Error")]
        DisconnectedError = 3,
        [Description("Private")]
        Private = 4,
        [Description("Demo")]
        Demo = 5,
        [Description("Notify / Identify")]
        NotifyIdentify = 6,
        [Description("Disabled")]
        Disabled = 7,
        [Description("Global Mute")]
        GlobalMute = 8
    }
}
