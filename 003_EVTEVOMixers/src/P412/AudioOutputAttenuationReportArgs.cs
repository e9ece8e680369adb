/*
 * Reads an output attenuation report as number and attenuation byte pairs, keeping the raw
 * attenuation byte without scaling; odd lengths leave the list empty and exceptions mark the args
 * invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AudioOutputAttenuationReportArgs : MessageArgs
    {
        public List<OutputAttenuation> OutputAttenuations { get; }


        public AudioOutputAttenuationReportArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.OutputAttenuations = new List<OutputAttenuation>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                // Example: data {0, 12, 1, 30} gives numbers 0 and 1 with attenuations 12 and 30.
                for (int i = 0; i < msg.Length; i += 2)
                {
                    this.OutputAttenuations.Add(new OutputAttenuation()
                    {
                        Number = msg.Data[i],
                        Attenuation = msg.Data[i + 1]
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
