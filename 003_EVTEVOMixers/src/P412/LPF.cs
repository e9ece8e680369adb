/*
 * Maps indexes 0 to 4 to cutoffs written in Description text, in rising order, so a larger value
 * means a higher cutoff. The value itself is not the frequency.
 */
using System.ComponentModel;

namespace EVTEVO.Mixers.P412
{
    public enum LPF : byte
    {
        [Description("3.4KHz")]
        LowPass_3Point4Khz = 0,
        [Description("6.3KHz")]
        LowPass_6Point3Khz = 1,
        [Description("12KHz")]
        LowPass_12Khz = 2,
        [Description("16KHz")]
        LowPass_16Khz = 3,
        [Description("20KHz")]
        LowPass_20Khz = 4
    }
}
