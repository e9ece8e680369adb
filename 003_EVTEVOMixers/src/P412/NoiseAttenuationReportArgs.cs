/*
 * Reads noise attenuation reports as number and attenuation byte pairs, stored in
 * OutputAttenuation structs; odd lengths leave the list empty and exceptions mark the args
 * invalid.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class NoiseAttenuationReportArgs : MessageArgs
    {
        public List<OutputAttenuation> NoiseAttenuations { get; }


        public NoiseAttenuationReportArgs(P412Message msg) 
            : base(msg)
        {
            try
            {
                this.NoiseAttenuations = new List<OutputAttenuation>();
                if (msg.Length % 2 != 0)
                {
                    return;
                }
                // Example: data {0, 6, 1, 9} gives the entries (0, 6) and (1, 9), one for each two
                // bytes.
                for (int i = 0; i < msg.Length; i += 2)
                {
                    this.NoiseAttenuations.Add(new OutputAttenuation()
                    {
                        Number = msg.Data[i],
                        Attenuation = msg.Data[i + 1]
                    });
                }
            }
            catch (Exception e)
            {
                this.Valid = false;
            }

        }
    }
}
