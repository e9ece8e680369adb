/*
 * Decodes video tally events into pairs of an input number and an output number, two bytes for
 * each tally; odd lengths leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class VideoTalliesEventArgs : MessageArgs
    {
        public List<VideoTallies> Tallies { get; }

        public VideoTalliesEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Tallies = new List<VideoTallies>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {2, 0, 5, 1} gives tallies linking input 2 to output 0 and
                    // input 5 to output 1.
                    this.Tallies.Add(new VideoTallies()
                    {
                        InputNumber = msg.Data[i],
                        OutputNumber = msg.Data[i + 1]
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
