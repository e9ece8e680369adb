using System;
using System.Text;

namespace EVTEVO.Licensing.SoftActivate
{
    /// <summary>
    /// Static helpers only; the private constructor blocks instances.
    /// </summary>
    class Base32
    {
        private Base32() { }

        //Cant use 0, 1, O, I (well I can but it looks crappy)
        private static string base32Chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        /// <summary>
        /// Indexed by char code minus 48. 0xFF marks a char outside the alphabet, which Decode
        /// skips.
        /// </summary>
        private static int[] base32Lookup =
      {
       0xFF,0xFF,0x18,0x19,0x1A,0x1B,0x1C,0x1D, // '0', '1', '2', '3', '4', '5', '6', '7'
       0x1E,0x1F,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF, // '8', '9', ':', ';', '<', '=', '>', '?'
       0xFF,0x00,0x01,0x02,0x03,0x04,0x05,0x06, // '@', 'A', 'B', 'C', 'D', 'E', 'F', 'G'
       0x07,0xFF,0x08,0x09,0x0A,0x0B,0x0C,0xFF, // 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O'
       0x0D,0x0E,0x0F,0x10,0x11,0x12,0x13,0x14, // 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W'
       0x15,0x16,0x17,0xFF,0xFF,0xFF,0xFF,0xFF, // 'X', 'Y', 'Z', '[', '\', ']', '^', '_'
       0xFF,0x00,0x01,0x02,0x03,0x04,0x05,0x06, // '`', 'a', 'b', 'c', 'd', 'e', 'f', 'g'
       0x07,0xFF,0x08,0x09,0x0A,0x0B,0x0C,0xFF, // 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o'
       0x0D,0x0E,0x0F,0x10,0x11,0x12,0x13,0x14, // 'p', 'q', 'r', 's', 't', 'u', 'v', 'w'
       0x15,0x16,0x17,0xFF,0xFF,0xFF,0xFF,0xFF  // 'x', 'y', 'z', '{', '|', '}', '~', 'DEL'
      };

        /// <summary>
        /// Writes len bytes from loc as ceil(len*8/5) chars with no padding chars; 5 bytes give 8
        /// chars, 1 byte gives 2. bytes must hold loc+len entries.
        /// </summary>
        public static string Encode(byte[] bytes, int loc, int len)
        {
            int end = loc + len;
            int nextBitsIndex = 0;
            int val = 0;
            int nextBits, nextByte;

            //Base32 encoding will turn 5 bytes into 8 bytes
            StringBuilder sb = new StringBuilder((len + 7) * 8 / 5);

            while (loc < end)
            {
                //Since an int is 4 bytes, I need to build it up byte
                //by byte as I'll never have more than 2 bytes worth
                //of important bits in val.
                nextBits = bytes[loc];

                // nextBitsIndex is the bit position in the current byte. Above 3, the next 5 bits
                // run into the following byte.
                if (nextBitsIndex > 3)
                {
                    if (loc + 1 < end)
                    {
                        nextByte = bytes[loc + 1];
                    }
                    else
                    {
                        // Past the last byte, the missing low bits are filled with zeros.
                        nextByte = 0;
                    }

                    val = nextBits & (0xFF >> nextBitsIndex);
                    nextBitsIndex = (nextBitsIndex + 5) % 8;
                    val <<= nextBitsIndex;
                    val |= nextByte >> (8 - nextBitsIndex);
                    loc++;
                }
                else
                {
                    // The 5 bits fit in this byte; when they end on its boundary, the index wraps
                    // to 0 and the next byte starts.
                    val = (nextBits >> (8 - (nextBitsIndex + 5))) & 0x1F;
                    nextBitsIndex = (nextBitsIndex + 5) % 8;
                    if (nextBitsIndex == 0)
                    {
                        loc++;
                    }
                }

                sb.Append(base32Chars[val]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Output size counts every char, skipped ones too: 10 chars with 2 dashes give 7 bytes,
        /// the last 2 zero. Two chars from encoding 1 byte decode to 2 bytes.
        /// </summary>
        public static byte[] Decode(string base32, int loc, int len)
        {
            // A null string throws a plain Exception; loc and len are not checked.
            if (base32 == null) { throw new System.Exception(); }

            int end = loc + len;
            int nextBitsIndex, c, nextBits, writeIndex;

            //The 5 accounts for the base32 encoding
            byte[] bytes = new byte[(len * 5 + 7) / 8];

            nextBitsIndex = 0;
            writeIndex = 0;

            for (; loc < end; loc++)
            {
                // Offset so index 0 is the '0' entry; lowercase letters decode like uppercase.
                c = base32[loc] - 48;
                if (c < 0 || c >= base32Lookup.Length) { continue; }
                nextBits = base32Lookup[c];
                if (nextBits == 0xFF) { continue; }

                if (nextBitsIndex <= 3)
                {
                    //New bits fit within the current byte... no spill into the next byte will be necessary
                    nextBitsIndex = (nextBitsIndex + 5) % 8;

                    if (nextBitsIndex == 0)
                    {
                        bytes[writeIndex] |= (byte)(nextBits);
                        writeIndex++;
                        // Stops once the array is full, so extra chars never write past its end.
                        if (writeIndex >= bytes.Length) { break; }
                        continue;
                    }

                    // Bits are ORed into the zeroed array, so a byte is assembled from pieces of
                    // two chars.
                    bytes[writeIndex] |= (byte)(nextBits << (8 - nextBitsIndex));
                    continue;
                }
                //New bits are split among 2 bytes, half in the current byte, half in the next
                nextBitsIndex = (nextBitsIndex + 5) % 8;
                bytes[writeIndex] |= (byte)(nextBits >> nextBitsIndex);
                writeIndex++;
                if (writeIndex >= bytes.Length) { break; }
                bytes[writeIndex] |= (byte)(nextBits << (8 - nextBitsIndex));
            }
            return bytes;
        }
    }
}
