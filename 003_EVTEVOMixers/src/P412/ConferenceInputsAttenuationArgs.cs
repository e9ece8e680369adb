/*
 * Reads per-input attenuations from a conference inputs attenuation message, reusing the
 * OutputAttenuation struct so Number holds the input number; the data comes as number and
 * attenuation pairs.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class ConferenceInputsAttenuationArgs : MessageArgs
    {
        public List<OutputAttenuation> InputAttenuations { get; }


        public ConferenceInputsAttenuationArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.InputAttenuations = new List<OutputAttenuation>();
                // An odd length leaves the list empty and does not change Valid.
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    this.InputAttenuations.Add(new OutputAttenuation()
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
