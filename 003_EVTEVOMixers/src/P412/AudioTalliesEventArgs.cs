/*
 * Decodes an audio tally event into per-number active flags from number and state pairs; an odd
 * length leaves the list empty, and an exception marks the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AudioTalliesEventArgs : MessageArgs
    {
        public List<AudioTallies> Tallies { get; }


        public AudioTalliesEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Tallies = new List<AudioTallies>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Active is true only when the state byte is exactly 1.
                    this.Tallies.Add(new AudioTallies()
                    {
                        Number = msg.Data[i],
                        Active = msg.Data[i + 1] == 1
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
