namespace EVTEVO.Networking
{
    using System.Collections.Generic;

    using EVTEVO.IO;
    using EVTEVO.Protocol;

    /// <summary>
    /// Parses EVTEVO system-level messages allowing for communication between processes
    /// </summary>
    public class SystemMessageHandler : ByteStreamParser<global::EVTEVO.Protocol.Message>
    {
        /// <summary>
        /// Called when a system message should be created from om incoming message
        /// </summary>
        /// <param name="bytes">The bytes to convert into a system message</param>
        /// <returns>If a full message could be parsed from byte buffer</returns>
        protected override bool OnGetMessage(out byte[] bytes)
        {
            // abort stops the loop when the buffer has too few bytes for the next whole message;
            // the bytes stay for the next read.
            bool abort = false;
            bool success = false;
            byte[] data = null;

            while (!abort && this.buffer.Count > 0)
            {
                // each message starts with a FF
                while (this.buffer.Count > 0 && this.buffer[0] != 0xFF)
                {
                    // Any bytes before the FF marker are thrown away to resynchronise a stream
                    // that has been corrupted or has leftovers.
                    this.buffer.RemoveAt(0);
                }

                // a complete message must be at least 12 bytes
                if (this.buffer.Count >= 12)
                {
                    // Bytes 8 and 9 give the content length, high byte first; for example 0x01
                    // 0x02 means 258.
                    int contentLength = (this.buffer[8] * 256) + this.buffer[9];

                    // The 12 header bytes are added to the content length, so content length 258
                    // makes a 270-byte frame.
                    int entireMessageSize = 12 + contentLength;

                    if (this.buffer.Count >= entireMessageSize)
                    {
                        data = this.buffer.GetRange(0, entireMessageSize).ToArray();

                        this.buffer.RemoveRange(0, entireMessageSize);
                        success = true;
                        break;
                    }
                    else
                    {
                        // The frame is incomplete; the bytes are kept and parsing waits for more
                        // data.
                        abort = true;
                        break;
                    }
                }
                else // buffer is less than 12
                {
                    abort = true;
                    break;
                }
            }

            // When no frame is complete, bytes is null and the method returns false.
            bytes = data;

            return success;
        }

        /// <summary>
        /// Gets the bytes to send via the network.
        /// </summary>
        /// <param name="message">The message from which to create a byte stream</param>
        /// <returns>
        /// The bytes to send.
        /// </returns>
        protected override IList<byte> OnGetBytes(Message message)
        {
            return message.GetMessage();
        }

        /// <summary>
        /// Called when a new message is ready to be read..
        /// </summary>
        /// <param name="messageData">The message data.</param>
        protected override Message OnCreateMessage(byte[] messageData)
        {
            return new Message(messageData);
        }
    }
}
