/*
 * Maps indexes 0 to 3 to cutoffs written in Description text; the value is the index, not the
 * frequency in hertz.
 */
using System.ComponentModel;

namespace EVTEVO.Mixers.P412
{
    public enum HPF : byte
    {
        [Description("20Hz")]
        HighPass_20hz = 0,
        [Description("63Hz")]
        HighPass_63hz = 1,
        [Description("200Hz")]
        HighPass_200hz = 2,
        [Description("315Hz")]
        HighPass_315hz = 3
    }
}
