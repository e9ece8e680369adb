/*
 * Splits a downloaded profile segment into a big-endian segment number in Data[0] and Data[1], the
 * segment bytes, and a trailing checksum byte.
 */
using System;
using System.Linq;

namespace EVTEVO.Mixers.P412
{
    public class ProfileSegmentDownloadArgs : MessageArgs
    {
        public int SegmentNumber { get; }
        public byte[] SegmentData { get; }
        public byte Checksum => this.Message.Data.Last();

        public ProfileSegmentDownloadArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.SegmentNumber = 256*msg.Data[0] + msg.Data[1];
                // Subtracting 3 leaves out the two number bytes and the checksum; for example, a
                // length of 10 gives 7 segment bytes copied from Data[2].
                this.SegmentData = new byte[msg.Length - 3];
                Array.Copy(msg.Data, 2, SegmentData, 0, SegmentData.Length);
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
