/*
 * Reads an indicator enable response: Data[0] is the number, and indicator and enabled-flag pairs
 * follow it.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class IndicatorEnableResponseArgs : MessageArgs
    {
        public byte Number { get; }

        public List<IndicatorEnable> IndicatorEnables { get; }


        public IndicatorEnableResponseArgs(P412Message msg)
            : base(msg)
        {
            try
            {
                this.Number = msg.Data[0];
                this.IndicatorEnables = new List<IndicatorEnable>();
                // Pairs start at index 1 and the loop stops before msg.Length - 1. A length of 5
                // reads the pairs at 1 and 3, and with a length of 4 the unpaired byte at 3 is
                // skipped.
                for (int i = 1; i < (msg.Length - 1); i += 2)
                {
                    this.IndicatorEnables.Add(new IndicatorEnable()
                    {
                        Indicator = (PUV.Indicators) msg.Data[i],
                        Enabled = msg.Data[i + 1] == 1
                    });
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
