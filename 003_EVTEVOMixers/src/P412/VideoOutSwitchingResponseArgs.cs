/*
 * Reads a video output switching response as two raw bytes, the video output in Data[0] and its
 * selected video input in Data[1].
 */
namespace EVTEVO.Mixers.P412
{
    public class VideoOutSwitchingResponseArgs : MessageArgs
    {
        public byte VideoOut { get; }

        public byte VideoInput { get; }


        public VideoOutSwitchingResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.VideoOut = msg.Data[0];
                this.VideoInput = msg.Data[1];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
