using System;
using System.Text;
using System.Collections.Generic;

namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Converts back and forth from Big Endian Data Arrays.
	/// </summary>
	/// <remarks>
	/// In BigEndian format, the MSB is the first segment returned from a byte array
	/// 
	/// Example:
	/// 
	/// short BinToInt(char bits[16]) {
	///  short sh;
	///  sh = bits[0];<<15
	///  sh += bits[1] << 14;
	///  sh += bits[2] << 13;
	///  sh += bits[3] << 12;
	///  sh += bits[4] << 11;
	///  sh += bits[5] << 10;
	///  sh += bits[6] << 9;
	///  sh += bits[7] << 8;
	///  sh += bits[8] << 7;
	///  sh += bits[9] << 6;
	///  sh += bits[10] << 5;
	///  sh += bits[11] << 4;
	///  sh += bits[12] << 3;
	///  sh += bits[13] << 2;
	///  sh += bits[14] << 1;
	///  sh += bits[15] << 0;
	///  return (sh);
	///}
	/// 
	/// big endian is how most serial traffic comes.
	/// </remarks>
	public class BigEndianByteEncoder : ByteEncoder
	{
		public override short ToInt16(IList<byte> bytes, int startIndex)
		{	
			// The first byte is the high byte, so 0x12 0x34 gives 0x1234. Values above 0x7FFF wrap
			// negative through the short cast.
			return (short)((bytes[startIndex] << 8) | 
						   bytes[startIndex + 1]);
		}

		public override short ToInt16(IList<byte> bytes)
		{
			return ToInt16(bytes, 0);
		}

		public override int ToInt32(IList<byte> bytes, int startIndex)
		{
			// A startIndex equal to Count passes this check and then falls through to the
			// short-data exception below.
			if(startIndex < 0 || startIndex > bytes.Count)
				throw new ArgumentOutOfRangeException("startIndex");

			int i;

			//	Would like to check if byteArray.Length > 4, but 
			//	its ideal to just pad 0s in a bit mangling situation
			if(startIndex + 3 < bytes.Count)
			{
				// Four bytes are available: the last byte is the least significant, so 01 02 03 04
				// gives 0x01020304.
				i = bytes[startIndex + 3];
				i |= bytes[startIndex + 2] << 8;
				i |= bytes[startIndex + 1] << 16;
				i |= bytes[startIndex] << 24;
			}			
			else if(startIndex + 2 < bytes.Count)
			{	
				// With only three bytes left, they are read as a 24-bit value with no sign
				// extension. For example 01 02 03 gives 0x010203.
				i = bytes[startIndex + 2];
				i |= bytes[startIndex + 1] << 8;
				i |= bytes[startIndex] << 16;
			}		
			else
			{
				//	I originally had this throw Exceptions when there was less than 4 bytes
				//	but I found this wasn't as flexible. I'd guess it checks more bad data.
				throw new Exception("Not enough data to convert to Int32");
			}
			return i;
		}

		public override int ToInt32(IList<byte> bytes)
		{
			return ToInt32(bytes, 0);
		}

		public override long ToInt64(IList<byte> bytes, int startIndex)
		{
			if(startIndex < 0 || startIndex > bytes.Count)
				throw new ArgumentOutOfRangeException("startIndex");
			
			long l;

			// A full 8 bytes are needed for a 64-bit read; anything shorter falls back to the
			// 32/24-bit read below.
			if(startIndex + 8 <= bytes.Count)
			{				
				l = bytes[startIndex + 7];
				l += (long)bytes[startIndex + 6] << 8;
				l += (long)bytes[startIndex + 5] << 16;
				l += (long)bytes[startIndex + 4] << 24;
				l += (long)bytes[startIndex + 3] << 32;
				l += (long)bytes[startIndex + 2] << 40;
				l += (long)bytes[startIndex + 1] << 48;
				// The first byte is shifted by 56 bits, so it becomes the most significant byte
				// and also carries the sign of the result.
				l += (long)bytes[startIndex] << 56;								
			}
			else
				return (long)ToInt32(bytes, startIndex);

			return l;
		}	

		public override long ToInt64(IList<byte> bytes)
		{
			return ToInt64(bytes, 0);
		}

		public override string ToString(IList<byte> bytes, int startIndex, int count)
		{ 
			StringBuilder data = new StringBuilder();

			// Each char takes two bytes, so count is a byte count. An odd count reads one byte
			// past the range.
			for(int idx = startIndex; idx < startIndex + count; idx += sizeof(Int16))
			{
				data.Append((char)ToInt16(bytes, idx));			
			}

			return data.ToString();
		}

		/// <summary>
		/// Output is high byte first, so 0x1234 gives 12 34.
		/// </summary>
		public override byte[] GetBytes(short i)
		{
			//	Beauty of big endian is you just mask off the bits
			//	and stick em in the byte[]
			return new byte[]{(byte)((i & 0xff00) >> 8),
							  (byte)(i & 0x00ff)				
							 };
		}

		public override byte[] GetBytes(int i)
		{
			//	Mask off bits, then shift em into the byte[]			
			return new byte[]{(byte)((i & 0xff000000) >> 24),							  
							  (byte)((i & 0x00ff0000) >> 16),
							  (byte)((i & 0x0000ff00) >> 8),
							  (byte)(i & 0x000000ff)				
							 };
		}

		public override byte[] GetBytes(long i)
		{		
			byte[] byteArray = new byte[sizeof(long)];
			// The array is filled from the end backwards, so index 0 holds the top byte, shifted
			// down by 56 bits.
			byteArray[7] = (byte)(i & 0x00000000000000ff);
			byteArray[6] = (byte)(i >> 8);
			byteArray[5] = (byte)(i >> 16);
			byteArray[4] = (byte)(i >> 24);
			byteArray[3] = (byte)(i >> 32);
			byteArray[2] = (byte)(i >> 40);
			byteArray[1] = (byte)(i >> 48);
			byteArray[0] = (byte)(i >> 56);
			return byteArray;
		}

		public override byte[] GetBytes(string str)
		{
			// Each char is written as UTF-16 high byte first, which matches what ToString above
			// reads back.
			return Encoding.BigEndianUnicode.GetBytes(str);
		}
	}

}
