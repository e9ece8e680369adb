/*
 * Decodes routing attenuations as three-byte records of output, input and attenuation, one record
 * for each output and input pair; exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class OutputInputAttenuationResponseArgs : MessageArgs
    {
        public List<OutputInputAttenuation> OutputInputAttenuations { get; }


        public OutputInputAttenuationResponseArgs(P412Message msg)
            : base(msg)
        {
            try
            {
                this.OutputInputAttenuations = new List<OutputInputAttenuation>();
                // A length not divisible by three leaves the list empty; for example, 6 bytes give
                // two records and 7 give none.
                if (msg.Length%3 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 3)
                {
                    // Example: {1, 3, 20} means output 1, input 3, attenuation 20.
                    this.OutputInputAttenuations.Add(new OutputInputAttenuation()
                    {
                        Output = msg.Data[i],
                        Input = msg.Data[i + 1],
                        Attenuation = msg.Data[i + 2]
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
