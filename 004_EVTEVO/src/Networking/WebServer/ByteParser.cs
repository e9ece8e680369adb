/*
 * Splits a byte buffer into lines, one per ReadLine call, advancing a cursor so successive calls
 * walk the buffer in order; CurrentOffset exposes that cursor.
 */
using System.Net.Sockets;
using EVTEVO.Networking;


namespace EVTEVO.Networking.WebServer
{
    public class ByteParser
    {
        #region Private Members

        private byte[] _bytes;
        private int _pos;

        #endregion

        public ByteParser(byte[] bytes)
        {
            _bytes = bytes;
            _pos = 0;
        }

        public int CurrentOffset
        {
            get { return _pos; }
        }

        //Return null if no more bytes
        public ByteString ReadLine()
        {
            ByteString ret = null;
            for (int i = _pos; i < _bytes.Length; i++)
            {
                if (_bytes[i] == '\n')
                {
                    int linelen = i - _pos;
                    // A "\r" just before "\n" is dropped, so "GET /\r\n" yields the 5-byte line
                    // "GET /".
                    if (linelen > 0 && _bytes[i - 1] == '\r')
                        linelen--;
                    ret = new ByteString(_bytes, _pos, linelen);
                    _pos = i + 1;
                    break;
                }
            }

            // With no newline left, leftover bytes become the last line; the cursor moves to the
            // end so later calls return null.
            if (ret == null)
            {
                if (_pos < _bytes.Length)
                    ret = new ByteString(_bytes, _pos, _bytes.Length - _pos);
                _pos = _bytes.Length;
            }

            return ret;
        }
    }
}
