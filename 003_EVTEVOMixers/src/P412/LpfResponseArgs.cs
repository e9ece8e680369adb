/*
 * Decodes low-pass filter responses into number and LPF setting pairs, two bytes each; odd lengths
 * leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class LpfResponseArgs : MessageArgs
    {
        public List<LowPassFilter> Filters { get; }

        public LpfResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Filters = new List<LowPassFilter>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {0, 3, 1, 2} gives number 0 with LPF value 3 and number 1 with
                    // value 2.
                    this.Filters.Add(new LowPassFilter()
                    {
                        Number = msg.Data[i],
                        Lpf = (LPF) msg.Data[i + 1]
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
