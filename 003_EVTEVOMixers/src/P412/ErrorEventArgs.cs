/*
 * Reads an error event's code from Data[0]; if that read throws, Error becomes Undefined and the
 * args are marked invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class ErrorEventArgs : MessageArgs
    {
        public ErrorCode Error { get; }

        public ErrorEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Error = (ErrorCode) msg.Data[0];
            }
            catch
            {
                this.Error = ErrorCode.Undefined;
                this.Valid = false;
            }
        }
    }
}
