/*
 * Reads which side controls a video output: Data[0] is the output, and Data[1] selects P412 when
 * it is 0, while any other byte selects Ext.
 */
namespace EVTEVO.Mixers.P412
{

    public class VideoOutControlResponseArgs : MessageArgs
    {
        public byte VideoOut { get; }

        public P412_Ext Control { get; }


        public VideoOutControlResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.VideoOut = msg.Data[0];
                this.Control = msg.Data[1] == 0 ? P412_Ext.P412 : P412_Ext.Ext;
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
