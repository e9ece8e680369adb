/*
 * Reads a shared RGB colour response as three bytes in red, green, blue order from Data[0] to
 * Data[2]; fewer than three bytes throws and marks the args invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class CommonRgbResponseArgs : MessageArgs
    {
        public byte Red { get; }

        public byte Green { get; }

        public byte Blue { get; }


        public CommonRgbResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                Red = msg.Data[0];
                Green = msg.Data[1];
                Blue = msg.Data[2];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
