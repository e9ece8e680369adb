/*
 * Decodes routing enables as three-byte records of output, input and an enabled flag, one record
 * for each output and input pair; exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class OutputInputEnableResponseArgs : MessageArgs
    {
        public List<OutputInputEnable> OutputInputEnables { get; }


        public OutputInputEnableResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.OutputInputEnables = new List<OutputInputEnable>();
                // A length not divisible by three leaves the list empty; 9 bytes give three
                // records.
                if (msg.Length%3 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 3)
                {
                    // Enabled is true only for a third byte of exactly 1.
                    this.OutputInputEnables.Add(new OutputInputEnable()
                    {
                        Output = msg.Data[i],
                        Input = msg.Data[i + 1],
                        Enabled = msg.Data[i + 2] == 1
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
