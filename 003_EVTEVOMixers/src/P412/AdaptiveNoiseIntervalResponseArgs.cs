/*
 * Turns an adaptive noise interval message into a list of number and interval pairs, two data
 * bytes per entry; any exception marks the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AdaptiveNoiseIntervalResponseArgs : MessageArgs
    {
        public List<AdaptiveNoiseInterval> Intervals { get; }


        public AdaptiveNoiseIntervalResponseArgs(P412Message msg)
            : base(msg)
        {
            try
            {
                this.Intervals = new List<AdaptiveNoiseInterval>();
                // An odd length cannot split into pairs, so the list stays empty and Valid is not
                // changed.
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    this.Intervals.Add(new AdaptiveNoiseInterval()
                    {
                        Number = msg.Data[i],
                        Interval = msg.Data[i + 1]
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
