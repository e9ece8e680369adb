/*
 * Decodes a talk event into per-number talk flags, reading the data as number and state pairs; an
 * odd length leaves the list empty and an exception marks the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AudioInputTalkEventArgs : MessageArgs
    {
        public List<AudioTalk> InputTalks { get; }

        public AudioInputTalkEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.InputTalks = new List<AudioTalk>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Only a state byte of 1 counts as talking; 0, 2 or any other value reads as
                    // false.
                    this.InputTalks.Add(new AudioTalk()
                    {
                        Number = msg.Data[i],
                        Talk = msg.Data[i + 1] == 1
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
