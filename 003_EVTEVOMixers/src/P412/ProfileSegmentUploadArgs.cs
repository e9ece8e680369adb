/*
 * Reads the reply to an uploaded profile segment: a big-endian segment number in Data[0] and
 * Data[1], so {0, 5} is 5, then a StatusResponse byte.
 */
namespace EVTEVO.Mixers.P412
{
    public class ProfileSegmentUploadArgs : MessageArgs
    {
        public int SegmentNumber { get; }

        public StatusResponse Status { get; }


        public ProfileSegmentUploadArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.SegmentNumber = 256*msg.Data[0] + msg.Data[1];
                this.Status = (StatusResponse) msg.Data[2];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
