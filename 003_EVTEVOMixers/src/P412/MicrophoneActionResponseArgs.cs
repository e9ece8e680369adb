/*
 * Reads a microphone action response: Data[0] is the number and Data[1] a MicActions value, cast
 * without a range check, so a byte such as 11 becomes an unnamed value.
 */
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.P412
{
    public class MicrophoneActionResponseArgs : MessageArgs
    {
        public byte Number { get; }

        public MicActions Action { get; }

        public MicrophoneActionResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Number = msg.Data[0];
                this.Action = (MicActions) msg.Data[1];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
