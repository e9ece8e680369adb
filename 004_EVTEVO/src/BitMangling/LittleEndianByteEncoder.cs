using System;
using System.Text;
using System.Collections.Generic;


namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Converts back and forth from Little Endian Data Arrays.
	/// </summary>
	/// <remarks>
	/// In LittleEndian format, the MSB is the last segment returned from a byte array	
	/// Example:
	/// 
	/// int BinToInt(byte[] bytes) {
	///  int i;
	///    reverse(int*) 
	///    i  = bytes[31]<<31;
	///    i += bytes[30]<<30;
	///    i += bytes[29]<<29;
	///     ....
	///    i += bytes[1]<<1;
	///    i += bytes[1]<<0;
	///  return (i);
	/// }
	/// 
	/// big endian is how most serial traffic comes, little endian is what COM calls it, 
	/// .NET calls it little endian, C for Windows calls it "reverse"
	/// </remarks>
	public class LittleEndianByteEncoder : ByteEncoder
	{
		public override short ToInt16(IList<byte> bytes, int startIndex)
		{	
			// The second byte is the high byte, so 34 12 gives 0x1234.
			return (short)((bytes[startIndex + 1] << 8) | 
						   bytes[startIndex]);
		}

		public override short ToInt16(IList<byte> bytes)
		{
			return ToInt16(bytes, 0);
		}

		public override int ToInt32(IList<byte> bytes, int startIndex)
		{
			if(startIndex < 0 || startIndex > bytes.Count)
				throw new ArgumentOutOfRangeException("startIndex");

			int i = 0;

			//	Would like to check if byteArray.Length > 4, but 
			//	its ideal to just pad 0s in a bit mangling situation
			if(startIndex + 3 < bytes.Count)
			{
				// The first byte is the least significant, so 04 03 02 01 gives 0x01020304.
				i = bytes[startIndex];
				i |= bytes[startIndex + 1] << 8;
				i |= bytes[startIndex + 2] << 16;
				i |= bytes[startIndex + 3] << 24;
			}			
			else if(startIndex + 2 < bytes.Count)
			{	
				// With three bytes left, the value is 24-bit and zero-extended. For example 03 02
				// 01 gives 0x010203.
				i = bytes[startIndex];
				i |= bytes[startIndex + 1] << 8;
				i |= bytes[startIndex + 2] << 16;
			}		
			else
			{
				//	I originally had this throw Exceptions when there was less than 4 bytes
				//	but I found this wasn't as flexible. I'd guess it checks more bad data.
				throw new Exception("Not enough data to convert to Int32");
			}

			return i;
		}

		public override long ToInt64(IList<byte> bytes, int startIndex)
		{
			if(startIndex < 0 || startIndex > bytes.Count)
				throw new ArgumentOutOfRangeException("startIndex");
			
			long l = 0;

			// Fewer than 8 bytes falls back to ToInt32, so a 4-byte input gives a sign-extended
			// 32-bit value.
			if(startIndex + 8 <= bytes.Count)
			{				
				l = bytes[startIndex];
				l += (long)bytes[startIndex + 1] << 8;
				l += (long)bytes[startIndex + 2] << 16;
				l += (long)bytes[startIndex + 3] << 24;
				l += (long)bytes[startIndex + 4] << 32;
				l += (long)bytes[startIndex + 5] << 40;
				l += (long)bytes[startIndex + 6] << 48;
				// The last byte is the most significant and sets the sign.
				l += (long)bytes[startIndex + 7] << 56;								
			}
			else
				return (long)ToInt32(bytes, startIndex);

			return l;
		}	

		public override long ToInt64(IList<byte> bytes)
		{
			return ToInt64(bytes, 0);
		}

		public override int ToInt32(IList<byte> bytes)
		{
			return ToInt32(bytes, 0);
		}
		
		public override string ToString(IList<byte> bytes, int startIndex, int count)
		{ 
			StringBuilder data = new StringBuilder();

			// count is in bytes and chars are UTF-16LE pairs; an odd count reads one byte past the
			// range.
			for(int idx = startIndex; idx < startIndex + count; idx += sizeof(Int16))
			{
				data.Append((char)ToInt16(bytes, idx));			
			}

			return data.ToString();
		}

		public override byte[] GetBytes(short i)
		{
			//	Mask off the bits
			//	and stick em in the byte[]
			return new byte[]{(byte)(i & 0x00ff),							  
							  (byte)((i & 0xff00) >> 8) 
							 };
		}

		public override byte[] GetBytes(int i)
		{
			//	Mask off bits, then shift em into the byte[]			
			return new byte[]{(byte)(i & 0x000000ff),
							  (byte)((i & 0x0000ff00) >> 8),							  
							  (byte)((i & 0x00ff0000) >> 16),
							  (byte)((i & 0xff000000) >> 24)							  
							 };
		}

		public override byte[] GetBytes(long i)
		{			
			//	This one is a bit different
			return new byte[] { (byte)(i & 0x00000000000000ff), 
								(byte)(i >> 8), 
								(byte)(i >> 16), 
								(byte)(i >> 24), 
								(byte)(i >> 32), 
								(byte)(i >> 40),
								(byte)(i >> 48), 
								(byte)(i >> 56) };
		}

		public override byte[] GetBytes(string str)
		{
			// UTF-16LE output, matching ToString above.
			return Encoding.Unicode.GetBytes(str);
		}
	}

}
