/*
 * Static helpers that convert between protocol values and byte or char sequences: fixed-format
 * timestamps and dates, big-endian integers of 2, 3 and 4 bytes, UTF-16 text and count-prefixed
 * string lists. Many come in pairs, one working on strings whose chars each carry one byte and one
 * on byte lists, and StringDataToBytes and ByteDataToString move between those two forms one char
 * per byte. The helpers share no state besides the constant formats and trim characters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace EVTEVO.Protocol {
    public class Util {
        /// <summary>
        /// Characters stripped from both ends of decoded UTF-16 text: spaces and NUL padding.
        /// </summary>
        private static Char[] trimChars = { ' ', '\x0' };

        private static String dateTimeFormat = "yyyyMMddHHmmss.fff";
        private static String dateFormat = "yyyyMMdd";

        /// <summary>
        /// Character counts of the two formats above: 18 for yyyyMMddHHmmss.fff and 8 for yyyyMMdd.
        /// </summary>
        public static Int32 dateTimeLength = 18; //yyyyMMddHHmmss.fff.
        public static Int32 dateLength = 8; // yyyyMMdd.

        /// <summary>
        /// Accepts only the exact dateTimeFormat layout; any other length or separator makes
        /// ParseExact throw FormatException.
        /// </summary>
        public static DateTime ParseTimestamp(String tsString) {
            IFormatProvider cultureInfo = new CultureInfo("en-US", true);
            return DateTime.ParseExact(tsString, dateTimeFormat, cultureInfo);
        }

        /// <summary>
        /// Turns each byte into one char before parsing, so the input must be the 18 bytes
        /// FormatByteTimestamp produces.
        /// </summary>
        public static DateTime ParseTimestamp(IList<Byte> bytes) {
            return ParseTimestamp(ByteDataToString(bytes));
        }

        public static String FormatTimestamp(DateTime ts) {
            // Formats with a fixed culture, matching the parse.
            return ts.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each char of the formatted timestamp becomes one byte, giving 18 bytes.
        /// </summary>
        public static Byte[] FormatByteTimestamp(DateTime ts) {
            return StringDataToBytes(FormatTimestamp(ts));
        }

        /// <summary>
        /// Same exact-match rule for the 8-character yyyyMMdd form.
        /// </summary>
        public static DateTime ParseDate(String dateString) {
            IFormatProvider cultureInfo = new CultureInfo("en-US", true);
            return DateTime.ParseExact(dateString, dateFormat, cultureInfo);
        }

        public static DateTime ParseDate(IList<Byte> bytes) {
            return ParseDate(ByteDataToString(bytes));
        }

        public static String FormatDate(DateTime date) {
            return date.ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public static Byte[] FormatByteDate(DateTime date) {
            return StringDataToBytes(FormatDate(date));
        }

        /// <summary>
        /// Reads two chars as a big-endian 16-bit value, keeping the low byte of each: chars 0x01
        /// and 0x2C give 300.
        /// </summary>
        public static Int32 ShortStrToInt(String str) {
            return ((Byte)str[0] << 8) | ((Byte)str[1]);
        }

        public static Int32 BytesToShortInt(IList<Byte> bytes) {
            return (bytes[0] << 8) | (bytes[1]);
        }

        /// <summary>
        /// Combines four chars high byte first into a UInt32 before widening, so 0xFF,0,0,0 yields
        /// 4278190080 instead of a negative number.
        /// </summary>
        public static Int64 LongStrToLong(String str) {
            UInt32 value = str[3];
            value |= (UInt32)(str[2] << 8);
            value |= (UInt32)(str[1] << 16);
            value |= (UInt32)(str[0] << 24);
            return value;
        }

        /// <summary>
        /// Same big-endian 4-byte read as LongStrToLong, taken from the first four entries of a
        /// byte list.
        /// </summary>
        public static Int64 LongFromBytes(IList<Byte> bytes) {
            UInt32 value = bytes[3];
            value |= (UInt32)(bytes[2] << 8);
            value |= (UInt32)(bytes[1] << 16);
            value |= (UInt32)(bytes[0] << 24);
            return value;
        }

        /// <summary>
        /// Keeps only the low 16 bits of i, high byte first: 300 gives chars 0x01 and 0x2C, and
        /// higher bits are dropped.
        /// </summary>
        public static String IntToShortStr(Int32 i) {
            StringBuilder s = new StringBuilder();
            s.Length = 2;
            s[0] = (Char)((i & 0xFF00) >> 8);
            s[1] = (Char)(i & 0xFF);
            return s.ToString();
        }

        public static Byte[] IntToShortBytes(Int32 i) {
            return new Byte[] {
                (Byte)((i & 0xFF00) >> 8),
                (Byte)(i & 0xFF)
            };
        }

        /// <summary>
        /// Three bytes, high byte first: 0x012345 becomes 0x01, 0x23, 0x45, and bits above the low
        /// 24 are dropped.
        /// </summary>
        public static String IntToShort3Str(Int32 i) {
            StringBuilder s = new StringBuilder();
            s.Length = 3;
            s[0] = (Char)((i & 0xFF0000) >> 16);
            s[1] = (Char)((i & 0xFF00) >> 8);
            s[2] = (Char)(i & 0xFF);
            return s.ToString();
        }

        public static Byte[] IntToShort3Bytes(Int32 i) {
            return new Byte[] {
                (Byte)((i & 0xFF0000) >> 16),
                (Byte)((i & 0xFF00) >> 8),
                (Byte)(i & 0xFF)
            };
        }

        /// <summary>
        /// Inverse of IntToShort3Bytes; reads only the first three entries.
        /// </summary>
        public static Int32 Short3BytesToInt(IList<Byte> bytes) {
            Int32 value = bytes[2];
            value |= bytes[1] << 8;
            value |= bytes[0] << 16;
            return value;
        }

        public static String LongToLongStr(Int64 i) {
            StringBuilder s = new StringBuilder();
            s.Length = 4;
            s[0] = (Char)((i & 0xFF000000) >> 24);
            s[1] = (Char)((i & 0xFF0000) >> 16);
            s[2] = (Char)((i & 0xFF00) >> 8);
            s[3] = (Char)(i & 0xFF);
            return s.ToString();
        }

        /// <summary>
        /// Only the low 32 bits are emitted, high byte first, matching what LongFromBytes reads
        /// back.
        /// </summary>
        public static Byte[] LongToBytes(Int64 i) {
            return new Byte[] {
                (Byte)((i & 0xFF000000) >> 24),
                (Byte)((i & 0xFF0000) >> 16),
                (Byte)((i & 0xFF00) >> 8),
                (Byte)(i & 0xFF)
            };
        }

        /// <summary>
        /// Encodes as UTF-16 little-endian and puts each byte in its own char, so "A" becomes the
        /// two chars 0x41 and 0x00.
        /// </summary>
        public static String StringToUnicode(String str) {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in Encoding.Unicode.GetBytes(str)) {
                sb.Append((Char)b);
            }
            return sb.ToString();
        }

        public static Byte[] StringToUnicodeBytes(String str) {
            return Encoding.Unicode.GetBytes(str);
        }

        /// <summary>
        /// Length counts bytes: shorter output is padded with the filler's low byte and longer
        /// output is cut to exactly length bytes, so an odd length ends on half of a character.
        /// </summary>
        public static Byte[] StringToUnicodeBytesPadRight(String str, Int32 length, Char filler) {
            List<Byte> bytes = new List<byte>();
            bytes.AddRange(Encoding.Unicode.GetBytes(str));
            if (bytes.Count < length) {
                while (bytes.Count < length) {
                    bytes.Add((Byte)filler);
                }
                return bytes.ToArray();
            }
            return bytes.GetRange(0, length).ToArray();
        }

        /// <summary>
        /// Pads the char-per-byte result, so paddingCount counts bytes of the UTF-16 form, not
        /// characters of str.
        /// </summary>
        public static String StringToUnicode(String str, Int32 paddingCount, Char paddingChar) {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in Encoding.Unicode.GetBytes(str)) {
                sb.Append((Char)b);
            }
            return sb.ToString().PadRight(paddingCount, paddingChar);
        }

        public static String StringToUnicode(String str, Int32 paddingCount, Byte paddingByte) {
            return StringToUnicode(str, paddingCount, (Char)paddingByte);
        }

        /// <summary>
        /// Reverses StringToUnicode by taking the low byte of each char, decoding as UTF-16
        /// little-endian and trimming spaces and NULs from both ends.
        /// </summary>
        public static String UnicodeToString(String str) {
            Byte[] bytes = new Byte[str.Length];
            for (Int32 i = 0; i < str.Length; i++) {
                bytes[i] = (Byte)str[i];
            }
            return Encoding.Unicode.GetString(bytes).Trim(trimChars);
        }

        /// <summary>
        /// Decodes the bytes as UTF-16 little-endian and trims them the same way UnicodeToString
        /// does.
        /// </summary>
        public static String UnicodeBytesToString(IList<Byte> bytes) {
            return Encoding.Unicode.GetString(new List<Byte>(bytes).ToArray()).Trim(trimChars);
        }

        /// <summary>
        /// Keeps the low byte of each char; the inverse of ByteDataToString for chars up to 0xFF.
        /// </summary>
        public static Byte[] StringDataToBytes(String data) {
            Byte[] bytes = new Byte[data.Length];
            for (Int32 i = 0; i < data.Length; i++) {
                bytes[i] = (Byte)data[i];
            }
            return bytes;
        }

        public static String ByteDataToString(IList<Byte> data) {
            StringBuilder str = new StringBuilder();
            for (Int32 i = 0; i < data.Count; i++) {
                str.Append((Char)data[i]);
            }
            return str.ToString();
        }

        /// <summary>
        /// The first char is the string count and each string is preceded by one char holding its
        /// length: chars 2, 1, 'A', 2, 'B', 'C' give "A" and "BC"; an empty input throws because
        /// the count is read unconditionally.
        /// </summary>
        public static List<String> ParseStringList(String str) {
            List<String> strList = new List<String>();

            Int32 noOfStrings = str[0];
            Int32 pos = 1;
            for (Int32 i = 0; i < noOfStrings; i++) {
                Int32 strLen = str[pos++];
                strList.Add(str.Substring(pos, strLen));
                pos += strLen;
            }

            return strList;
        }

        /// <summary>
        /// Same layout as the string overload, read from a copy of the bytes, with each string
        /// built one char per byte.
        /// </summary>
        public static List<String> ParseStringList(IList<Byte> bytes) {
            List<Byte> data = new List<byte>(bytes);
            List<String> strList = new List<String>();

            Int32 noOfStrings = data[0];
            Int32 pos = 1;
            for (Int32 i = 0; i < noOfStrings; i++) {
                Int32 strLen = data[pos++];
                strList.Add(ByteDataToString(data.GetRange(pos, strLen)));
                pos += strLen;
            }

            return strList;
        }

        public static Byte BoolToByte(Boolean boolValue) {
            return boolValue ? (Byte)1 : (Byte)0;
        }

        /// <summary>
        /// Only 1 reads as true; 0, 2 and every other value read as false.
        /// </summary>
        public static Boolean ByteToBool(Byte byteValue) {
            return byteValue == (Byte)1 ? true : false;
        }
    }
}
