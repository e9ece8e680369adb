/*
 * Serialises basic values into, and reads them from, a byte list shared with the caller, which
 * message classes use to build and parse payloads. Writes append to the end of the list, while
 * reads start at a cursor that begins at 0 and advances by each value's size, so values must be
 * read in the order they were written. Strings carry a 2-byte length prefix, and custom types
 * serialise themselves through ICustomType against this stream.
 */
using System;
using System.Collections.Generic;
using System.Text;

using EVTEVO.BitMangling;

namespace EVTEVO.Protocol {
    public class ProtocolStream : IBasicTypeStream {
        int currentPosition;
        List<byte> data;

        /// <summary>
        /// The list is used directly, not copied, so writes land in the caller's list and reads see
        /// its current contents.
        /// </summary>
        public ProtocolStream(List<byte> data) {
            this.data = data;
        }

        /// <summary>
        /// Read cursor only; the Write methods ignore it.
        /// </summary>
        public Int32 Position {
            get {
                return currentPosition;
            }
        }

        public void ResetPostionToBeginning() {
            currentPosition = 0;
        }

        public void Write(Byte b) {
            data.Add(b);
        }

        public void Write(Int16 integer) {
            data.AddRange(Encoders.BigEndian.GetBytes(integer));
        }

        public void Write(Int32 integer) {
            data.AddRange(Encoders.BigEndian.GetBytes(integer));
        }

        public void Write(Int64 integer) {
            data.AddRange(Encoders.BigEndian.GetBytes(integer));
        }

        /// <summary>
        /// The prefix is the encoded byte count, not the character count, as a 16-bit value that
        /// Read(out string) uses to know how many bytes follow.
        /// </summary>
        public void Write(String aString) {
            Byte[] stringData = Encoders.BigEndian.GetBytes(aString);
            data.AddRange(Encoders.BigEndian.GetBytes((Int16)stringData.Length));
            data.AddRange(stringData);
        }

        /// <summary>
        /// Cuts or pads to exactly padLength characters before the prefixed write: "ABCDEF" with 4
        /// becomes "ABCD", and "AB" with 4 and a space becomes "AB" plus two spaces.
        /// </summary>
        public void Write(String aString, Int32 padLength, Char padChar) {
            if (aString.Length > padLength) {
                aString = aString.Substring(0, padLength);
            }
            aString = aString.PadRight(padLength, padChar);
            this.Write(aString);
        }

        public void Write(Boolean value) {
            data.AddRange(Encoders.BigEndian.GetBytes(value));
        }

        public void Write(Guid guid) {
            data.AddRange(guid.ToByteArray());
        }

        public void Write(DateTime dt) {
            data.AddRange(Encoders.BigEndian.GetBytes(dt));
        }

        public void Read(out byte b) {
            b = data[currentPosition++];
        }

        public void Read(out short s) {
            s = Encoders.BigEndian.ToInt16(data, currentPosition);
            currentPosition += 2;
        }

        public void Read(out int i) {
            i = Encoders.BigEndian.ToInt32(data, currentPosition);
            currentPosition += 4;
        }

        public void Read(out long i) {
            i = Encoders.BigEndian.ToInt64(data, currentPosition);
            currentPosition += 8;
        }

        public void Read(out string s) {
            Int16 length;
            this.Read(out length);
            // Rejects a negative length or one beyond the remaining bytes with
            // MessageFormatException: with 5 bytes left after the prefix, a length of 6 throws.
            if (length < 0 || length > data.Count - currentPosition) {
                throw new MessageFormatException();
            }
            s = Encoders.BigEndian.ToString(data, currentPosition, length);
            currentPosition += length;
        }

        public void Read(out Boolean b) {
            b = Encoders.BigEndian.ToBoolean(data[currentPosition]);
            currentPosition++;
        }

        public void Read(out Guid guid) {
            // Uses the same byte layout as ToByteArray on the write side, so a Guid round-trips;
            // fewer than 16 remaining bytes make GetRange throw.
            guid = new Guid(data.GetRange(currentPosition, 16).ToArray());
            currentPosition += 16;
        }

        public void Read(out DateTime dt) {
            // Takes 18 bytes, the same count Util.dateTimeLength gives for the yyyyMMddHHmmss.fff
            // layout.
            dt = Encoders.BigEndian.ToDateTime(data.GetRange(currentPosition, 18));
            currentPosition += 18;
        }

        public void Write(ICustomType type) {
            type.Write(this);
        }

        public void Read(ICustomType type) {
            type.Read(this);
        }
    }
}
