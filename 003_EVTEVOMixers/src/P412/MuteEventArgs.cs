/*
 * Decodes a mute event into per-number muted flags from number and state pairs; odd lengths leave
 * the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class MuteEventArgs : MessageArgs
    {
        public List<AudioMute> AudioMutes { get; }  


        public MuteEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.AudioMutes = new List<AudioMute>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Muted is true only for a state byte of exactly 1; for example, {3, 1} marks
                    // number 3 as muted.
                    this.AudioMutes.Add(new AudioMute()
                    {
                        Number = msg.Data[i],
                        Muted = msg.Data[i + 1] == 1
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
