/*
 * Treats raw bytes as messages without change: a message is the byte array itself, and
 * OnGetMessage turns everything in the inherited buffer into one message and empties it, or
 * reports none when the buffer is null or empty.
 */
using System.Collections.Generic;
using EVTEVO.IO;

namespace EVTEVO.Networking
{
    public class ByteMessageHandler: ByteStreamParser<byte[]>
    {
        protected override byte[] OnCreateMessage(byte[] messageData)
        {
            return messageData;
        }

        protected override IList<byte> OnGetBytes(byte[] message)
        {
            return message;
        }

        protected override bool OnGetMessage(out byte[] messageData)
        {
            if (buffer != null && buffer.Count > 0)
            {
                messageData = buffer.ToArray();
                buffer.Clear();
                return true;
            }
            messageData = null;
            return false;
        }
    }
}
