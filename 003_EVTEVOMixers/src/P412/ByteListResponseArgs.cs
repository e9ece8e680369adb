/*
 * Copies the message data into a byte list, exposing the payload without parsing it.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class ByteListResponseArgs : MessageArgs
    {
        private List<byte> _byteList;

        public List<byte> ByteList => _byteList;

        public ByteListResponseArgs(P412Message msg)
            : base(msg)
        {
            try
            {
                this._byteList = new List<byte>();
                // Walks the whole Data array, not msg.Length, so it keeps every byte that Data
                // holds.
                foreach (var b in msg.Data)
                {
                    this._byteList.Add(b);
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
