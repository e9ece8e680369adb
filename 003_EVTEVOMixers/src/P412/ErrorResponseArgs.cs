/*
 * Reports which message failed and with what error code, reading the details from one of two
 * layouts chosen by the message class.
 */
namespace EVTEVO.Mixers.P412
{
    public class ErrorResponseArgs : MessageArgs
    {
        public ServiceType Service { get; }

        public MessageClass Class { get; }

        public byte Type { get; }

        public ErrorCode Error { get; }


        public ErrorResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                // An error event names itself in its header, so service, class and type come from
                // the header and only the code comes from Data[0].
                if (msg.MessageClass == MessageClass.Event)
                {
                    this.Service = msg.ServiceType;
                    this.Class = msg.MessageClass;
                    this.Type = msg.MessageType;
                    this.Error = (ErrorCode) msg.Data[0];
                }
                else
                {
                    // Otherwise the data carries the failed message's service, class and type in
                    // bytes 0 to 2, then the error code in byte 3.
                    this.Service = (ServiceType) msg.Data[0];
                    this.Class = (MessageClass) msg.Data[1];
                    this.Type = msg.Data[2];
                    this.Error = (ErrorCode) msg.Data[3];
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
