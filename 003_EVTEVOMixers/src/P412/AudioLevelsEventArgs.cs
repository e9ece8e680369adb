/*
 * Turns an audio levels message into one level per data byte, numbering each level by its position
 * instead of reading a number from the data.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AudioLevelsEventArgs : MessageArgs
    {
        public List<AudioLevels_Struct> Levels { get; }


        public AudioLevelsEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Levels = new List<AudioLevels_Struct>();
                for (var i = 0; i < msg.Length; i++)
                {
                    // Example: data {10, 0, 77} gives levels (0, 10), (1, 0) and (2, 77).
                    this.Levels.Add(new AudioLevels_Struct() {Number = (byte) i, Level = msg.Data[i]});
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
