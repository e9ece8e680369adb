/*
 * Checks the EVTEVO.BitMangling helpers with fixed inputs and exact expected bytes or values: big-
 * and little-endian encoders, BCD, CRC32, a rotated checksum, struct marshalling, a bit collection
 * and the byte and string conversions of ByteMangle. Each test is independent and shares no state.
 */
using System;
using System.Runtime.InteropServices;
using EVTEVO.BitMangling;
using Xunit;

namespace EVTEVO.Tests.Core
{
    public class BitManglingTests
    {
        /// <summary>
        /// Pack = 1 removes padding, so the struct takes 1 + 2 + 4 = 7 bytes, which
        /// ObjectMangleStructToBytesAndBack checks. Default packing would give 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct Sample
        {
            public byte A;
            public short B;
            public int C;
        }

        [Fact]
        public void EncodersRoundTripBothEndians()
        {
            ByteEncoder big = Encoders.BigEndian, little = Encoders.LittleEndian;
            Assert.Equal(new byte[] { 0x12, 0x34 }, big.GetBytes((short)0x1234));
            Assert.Equal(new byte[] { 0x34, 0x12 }, little.GetBytes((short)0x1234));
            Assert.Equal(0x01020304, big.ToInt32(new byte[] { 1, 2, 3, 4 }));
            Assert.Equal(0x01020304, little.ToInt32(new byte[] { 4, 3, 2, 1 }));
            Assert.Equal(-5L, big.ToInt64(big.GetBytes(-5L)));
            Assert.Equal(long.MinValue + 7, little.ToInt64(little.GetBytes(long.MinValue + 7)));
            // Four bytes hold the two characters, two bytes each, in that encoder's byte order.
            Assert.Equal("Hé", big.ToString(big.GetBytes("Hé"), 0, 4));
            Assert.Equal("Hé", little.ToString(little.GetBytes("Hé"), 0, 4));
            DateTime ts = new DateTime(2024, 1, 31, 23, 59, 59, 123);
            // The round trip keeps the milliseconds.
            Assert.Equal(ts, big.ToDateTime(big.GetBytes(ts)));
            Assert.True(big.ToBoolean(big.GetBytes(true)[0]));
        }

        [Fact]
        public void ShortDataReadsAs24BitOrThrows()
        {
            // A three-byte array is read as a 24-bit value: { 1, 2, 3 } gives 0x010203.
            Assert.Equal(0x010203, Encoders.BigEndian.ToInt32(new byte[] { 1, 2, 3 }));
            Assert.Equal(0x010203, Encoders.LittleEndian.ToInt32(new byte[] { 3, 2, 1 }));
            // Two bytes are too few, and the error is a plain Exception.
            Assert.Throws<Exception>(() => Encoders.BigEndian.ToInt32(new byte[] { 1, 2 }));
            // Offset 5 lies outside a one-byte array.
            Assert.Throws<ArgumentOutOfRangeException>(() => Encoders.LittleEndian.ToInt64(new byte[] { 1 }, 5));
        }

        [Fact]
        public void BcdCrcAndRotatedChecksum()
        {
            // Each decimal digit goes in one nibble: 57 becomes 0x57. 100 needs three digits, so
            // it is out of range.
            Assert.Equal(0x57, BCD.IntToBCD(57));
            Assert.Equal(42, BCD.BCDToInt(0x42));
            Assert.Throws<ArgumentOutOfRangeException>(() => BCD.IntToBCD(100));

            // CRC-32/MPEG-2 check value of "123456789" inverted (non-reflected, seed all ones, final xor).
            byte[] check = System.Text.Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(~0x0376E6E7u, new CRC32().update_crc(check, (uint)check.Length));

            RotatedChecksum sum = new RotatedChecksum();
            sum.AddAndRotate(0x81);
            sum.AddAndRotate(0x10);
            Assert.Equal(0x13, sum.Checksum);
            sum.Reset();
            // Reset returns the checksum to zero.
            Assert.Equal(0, sum.Checksum);
        }

        [Fact]
        public void ObjectMangleStructToBytesAndBack()
        {
            Sample s = new Sample { A = 7, B = 0x0102, C = -1 };
            byte[] raw = ObjectMangle.ObjectToRawData(s, typeof(Sample));
            // The raw form is exactly the 7 packed bytes.
            Assert.Equal(7, raw.Length);
            Sample back = (Sample)ObjectMangle.RawDataToObject(ref raw, typeof(Sample));
            Assert.Equal(s, back);
        }

        [Fact]
        public void BitCollectionAndByteMangle()
        {
            BitCollection bits = new BitCollection(0x1FF, 5);
            // Only the 5 low bits are kept: 0x1FF becomes 0x1F.
            Assert.Equal(0x1F, bits.Value);
            bits[1] = false;
            Assert.False(bits[1]);
            // Clearing bit 1 removes 2: 0x1F − 2 = 0x1D.
            Assert.Equal(0x1D, bits.Value);
            // The bytes come low byte first.
            Assert.Equal(new byte[] { 0x34, 0x12 }, new BitCollection(0x1234, 12).ToArray());

            // "AB" is padded with spaces to 4 bytes, then a zero byte follows.
            Assert.Equal(new byte[] { 0x41, 0x42, 0x20, 0x20, 0 }, ByteMangle.StringToBytesPadRight("AB", 4, ' '));
            // Text longer than the length is cut to it before the zero byte.
            Assert.Equal(new byte[] { 0x41, 0x42, 0 }, ByteMangle.StringToBytesPadRight("ABCD", 2, ' '));
            Assert.Equal("AB", ByteMangle.UnicodeToString(ByteMangle.StringToUnicode("AB", 8, '\0')));
            Assert.Equal(new byte[] { 0x00, 0x1D, 0xFF }, ByteMangle.HexStringToBytes("001DFF"));
            // The two bytes starting at offset 2 become lower-case hex, separated by a space.
            Assert.Equal("1d ff", ByteMangle.BytesToHexString(new byte[] { 0x00, 0x00, 0x1D, 0xFF }, 2, 2));
            // An odd number of hex digits throws.
            Assert.Throws<ArgumentException>(() => ByteMangle.HexStringToBytes("1DF"));
            // The first byte is the count, and each string has a length byte before it: 1 'A',
            // then 2 'B' 'C'.
            Assert.Equal(new[] { "A", "BC" }, ByteMangle.ParseStringList(new byte[] { 2, 1, 0x41, 2, 0x42, 0x43 }));
            Assert.Equal(new DateTime(2020, 2, 29), ByteMangle.ParseDate(ByteMangle.FormatByteDate(new DateTime(2020, 2, 29))));
            // true, false, true reads as binary 101, which is 5 whichever end is taken as the low
            // bit.
            Assert.Equal(5, new ByteMangle().BoolArrayToInt(new[] { true, false, true }));
        }
    }
}
