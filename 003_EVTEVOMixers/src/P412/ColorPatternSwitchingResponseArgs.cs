/*
 * Reads a colour pattern response as two raw bytes, the number in Data[0] and the pattern in
 * Data[1]; missing bytes throw and mark the args invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class ColorPatternSwitchingResponseArgs : MessageArgs
    {
        public byte Number { get; set; }

        public byte ColorPattern { get; set; }


        public ColorPatternSwitchingResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Number = msg.Data[0];
                this.ColorPattern = msg.Data[1];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
