using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.HIDMixers
{
    /// <summary>
    /// One command to the mixer or one reply from it: the command ID, two parameter bytes and a
    /// data block. On the wire it is the ID, the parameters, the data length high byte first and
    /// the data, cut into output reports of ReportLength bytes that each start with ReportId.
    /// </summary>
    public class HIDCommandMessage
    {
        public const byte ReportId = 0x04;
        public const int ReportLength = 65;
        private const int HeaderLength = 5;

        public HIDCommandMessage()
        {
            Parameters = new byte[2];
            Data = new byte[0];
        }

        public HIDCommandIDs Command { get; set; }

        public byte[] Parameters { get; set; }

        public byte[] Data { get; set; }

        public byte[] GetBytes()
        {
            byte[] bytes = new byte[HeaderLength + Data.Length];
            bytes[0] = (byte)Command;
            bytes[1] = Parameters[0];
            bytes[2] = Parameters[1];
            bytes[3] = (byte)(Data.Length >> 8);
            bytes[4] = (byte)Data.Length;
            Data.CopyTo(bytes, HeaderLength);
            return bytes;
        }

        /// <summary>
        /// The reports that carry this message, the last one padded with zeros.
        /// </summary>
        public List<byte[]> GetReports()
        {
            byte[] bytes = GetBytes();
            List<byte[]> reports = new List<byte[]>();
            for (int offset = 0; offset < bytes.Length; offset += ReportLength - 1)
            {
                byte[] report = new byte[ReportLength];
                report[0] = ReportId;
                Array.Copy(bytes, offset, report, 1, Math.Min(ReportLength - 1, bytes.Length - offset));
                reports.Add(report);
            }
            return reports;
        }

        /// <summary>
        /// Reads a message from the report payloads received so far, or gives null while the
        /// message is not complete. Bytes past the message are report padding.
        /// </summary>
        public static HIDCommandMessage Parse(IList<byte> received)
        {
            if (received.Count < HeaderLength)
                return null;
            int length = (received[3] << 8) | received[4];
            if (received.Count < HeaderLength + length)
                return null;
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = (HIDCommandIDs)received[0];
            message.Parameters[0] = received[1];
            message.Parameters[1] = received[2];
            message.Data = new byte[length];
            for (int i = 0; i < length; i++)
                message.Data[i] = received[HeaderLength + i];
            return message;
        }
    }
}
