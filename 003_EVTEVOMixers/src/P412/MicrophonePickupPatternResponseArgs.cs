/*
 * Reads a pickup pattern response: Data[0] is the number and Data[1] the pattern cast to
 * PickupPatterns; a Data array shorter than two bytes throws and marks the args invalid.
 */
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.P412
{
    public class MicrophonePickupPatternResponseArgs : MessageArgs
    {
        public byte Number { get; }

        public PickupPatterns PickupPattern { get; }

        public MicrophonePickupPatternResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Number = msg.Data[0];
                this.PickupPattern = (PickupPatterns) msg.Data[1];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
