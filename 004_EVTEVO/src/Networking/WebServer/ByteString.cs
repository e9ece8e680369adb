using System.Text;

namespace EVTEVO.Networking.WebServer
{
    /// <summary>
    /// A range of bytes in a buffer, read as text.
    /// </summary>
    public class ByteString
    {
        private byte[] _bytes;
        private int _offset;
        private int _length;

        public ByteString(byte[] data, int offset, int length)
        {
            _bytes = data;
            _offset = offset;
            _length = length;
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(_bytes, _offset, _length);
        }
    }
}
