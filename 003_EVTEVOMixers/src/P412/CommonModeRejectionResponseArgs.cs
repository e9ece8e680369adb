/*
 * Reads a common mode rejection response: Data[0] is the group and Data[1] the rejection value,
 * kept as a raw byte; missing bytes throw and mark the args invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class CommonModeRejectionResponseArgs : MessageArgs
    {
        public CommonModeGroup CommonModeGroup { get; }

        public byte Value { get; }


        public CommonModeRejectionResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.CommonModeGroup = (CommonModeGroup) msg.Data[0];
                this.Value = msg.Data[1];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
