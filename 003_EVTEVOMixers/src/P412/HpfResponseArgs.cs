/*
 * Decodes high-pass filter responses into number and HPF setting pairs, two bytes each; odd
 * lengths leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class HpfResponseArgs : MessageArgs
    {
        public List<HighPassFilter> Filters { get; }

        public HpfResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Filters = new List<HighPassFilter>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {2, 1} gives number 2 with the HPF value 1.
                    this.Filters.Add(new HighPassFilter()
                    {
                        Number = msg.Data[i],
                        Hpf = (HPF) msg.Data[i + 1]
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
