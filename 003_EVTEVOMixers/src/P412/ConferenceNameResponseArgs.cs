/*
 * Splits a conference name response into the number in Data[0] and a name that
 * P412Profile.GetNameString builds from the remaining bytes.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    public class ConferenceNameResponseArgs : MessageArgs
    {
        public byte Number { get; private set; }

        public string Name { get; private set; }

        public ConferenceNameResponseArgs(P412Message msg)
            : base(msg)
        {
            try
            {
                // A zero length makes this size negative, which throws and marks the args invalid.
                var name = new byte[msg.Length - 1];

                Array.Copy(msg.Data, 1, name, 0, name.Length);

                this.Number = msg.Data[0];
                this.Name = P412Profile.GetNameString(name);
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
