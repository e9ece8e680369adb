using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Class handles converting between many different Byte Arrays, typically for time stamp comparisons
	/// </summary>
	public class ByteMangle
	{
		/// <summary>
		/// These copy the ByteEncoder settings; if a format changes, both copies must be kept in
		/// step.
		/// </summary>
		private static char[] trimChars = new char[] {' ', '\0'};
		private static string dateTimeFormat = "yyyyMMddHHmmss.fff";
		private static string dateFormat = "yyyyMMdd";
		public static int dateTimeLength = 18;
		public static int dateLength = 8;

		#region Convert DateTime\Timestamp		
		public static DateTime ToDateTime(string tsString)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			return DateTime.ParseExact(tsString, dateTimeFormat, culture);
		}

		public static DateTime ToDateTime(IList<byte> bytes)
		{
			return ToDateTime(ByteMangle.ByteDataToString(bytes));
		}

		public static string FormatTimestamp(DateTime ts)
		{
			return ts.ToString(dateTimeFormat, CultureInfo.InvariantCulture);			
		}

		public static byte[] GetBytes(DateTime ts)
		{
			return(ByteMangle.StringDataToBytes(FormatTimestamp(ts)));
		}
		#endregion

		#region Convert Date
		public static DateTime ParseDate(string dateString)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			return DateTime.ParseExact(dateString, dateFormat, culture);
		}

		public static DateTime ParseDate(IList<byte> bytes)
		{
			return ParseDate(ByteMangle.ByteDataToString(bytes));
		}

		public static string FormatDate(DateTime date)
		{
			return date.ToString(dateFormat, CultureInfo.InvariantCulture);
		}

		public static byte[] FormatByteDate(DateTime date)
		{
			return ByteMangle.StringDataToBytes(FormatDate(date));     
		}
		#endregion

		#region Convert String
		/// <summary>
		/// Converts a C# string into a byte array that is trimmed or padded with fillers
		/// </summary>
		/// <param name="str">String to convert</param>
		/// <param name="length">Length to trim or pad the string to</param>
		/// <param name="filler">Character to pad with</param>
		/// <returns>Byte Array which is the string in ASCII format (non Unicode)</returns>
		public static byte[] StringToBytesPadRight(string str, int length, char filler)
		{
			// An empty input returns length+1 zero bytes and does not pad with filler.
			if(str.Length == 0)
				return new byte[length+1];

			List<byte> bytes = new List<byte>();

			bytes.AddRange(ASCIIEncoding.ASCII.GetBytes(str));

			// Output is always length+1 bytes, with a final 0. For example "AB" with length 4 and
			// filler ' ' gives 41 42 20 20 00.
			if(bytes.Count <= length)
			{
				while(bytes.Count < length)
					bytes.Add((byte)filler);
				
				bytes.Add((byte)0);
				return bytes.ToArray();
			}
			else
			{
				//	Trim it if it is bigger than the length
				byte[] bytesArr = bytes.GetRange(0, length + 1).ToArray();
				// Bytes past the limit are cut off, and the final slot is overwritten with the 0
				// terminator.
				bytesArr[length] = 0;
				return bytesArr;
			}

		}

		public static byte[] StringToUnicodePadRight(string str, int length, char filler)
		{
			List<byte> bytes = new List<byte>();

			bytes.AddRange(Encoding.Unicode.GetBytes(str));

			// Here length counts bytes, not chars, and no terminator is added. Trimming to an odd
			// length can split a UTF-16 char in two.
			if(bytes.Count < length)
			{
				while(bytes.Count < length)
					bytes.Add((byte)filler);

				return bytes.ToArray();
			}
			else
			{
				//	Trim it if it is bigger than the length
				return bytes.GetRange(0, length).ToArray();
			}
		}

		public static string StringToUnicode(string str, int paddingCount, char paddingChar)
		{
			StringBuilder builder = new StringBuilder();
			// Each UTF-16 byte becomes its own char, so "A" gives "A\0". The padding then counts
			// those byte-chars.
			foreach(byte b in Encoding.Unicode.GetBytes(str))
			{
				builder.Append((char)b);
			}

			return builder.ToString().PadRight(paddingCount, paddingChar);
		}

		public static string StringToUnicode(string str, int paddingCount, byte paddingByte)
		{
			return StringToUnicode(str, paddingCount, (char)paddingByte);
		}

		public static string UnicodeToString(string str)
		{
			// This is the reverse of StringToUnicode: each char is cut down to one byte, and the
			// bytes are decoded as UTF-16. Leading and trailing spaces and nulls are trimmed.
			byte[] b = new byte[str.Length];

			for(int i=0; i < str.Length; i++)
				b[i] = (byte)str[i];

			return Encoding.Unicode.GetString(b).Trim(trimChars);
		}

		public static string UnicodeBytesToString(IList<byte> bytes)
		{
			return Encoding.Unicode.GetString(
				new List<byte>(bytes).ToArray()).Trim(trimChars);
		}
		#endregion

		/// <summary>
		/// Given a C# string, it returns it as a byte array where each character
		/// is cast to a byte (should be 127 trimmed ASCII or something).
		/// </summary>
		/// <param name="data">string</param>
		/// <returns>byte[]</returns>
		public static byte[] StringDataToBytes(string data)
		{
			// Each char is truncated to its low byte, so anything above U+00FF loses its high
			// byte.
			byte[] bytes = new byte[data.Length];

			for(int i=0; i < data.Length; i++)
				bytes[i] = (byte)data[i];

			return bytes;
		}

		/// <summary>
		/// Given a byte list where every byte is casted to a char it returns the string
		/// </summary>
		/// <param name="data">byte</param>
		/// <returns>string</returns>
		public static string ByteDataToString(IList<byte> data)
		{
			StringBuilder str = new StringBuilder();

			for (int i=0; i < data.Count; i++)
				str.Append((char)data[i]);

            return str.ToString();
		}

		/// <summary>
		/// Returns an ASCII .NET String & trims null characters from both ends
		/// </summary>
		/// <param name="bytes">Byte[]</param>
		/// <returns>String</returns>
		public static string BytesToString(byte[] bytes)
		{
			// ASCII decoding turns bytes above 0x7F into '?'. Only '\0' is trimmed here, not
			// spaces.
			return ASCIIEncoding.ASCII.GetString(bytes).Trim(new char[] {'\0'});
		}
		public static string BytesToString(byte[] bytes, int start, int count)
		{
			return ASCIIEncoding.ASCII.GetString(bytes, start, count).Trim(new char[]{'\0'});
		}
		/// <summary>
		/// Returns the bytes as a space separated string of hex digits
		/// </summary>
		/// <param name="bytes">Byte[]</param>
		/// <returns>String</returns>
		public static string BytesToHexString(byte[] bytes, int start, int count)
		{
			StringBuilder builder = new StringBuilder();
			for(int i=start; i < start + count; i++)
			{
				builder.Append(bytes[i].ToString("x2"));
				// The separator test uses the array length, so a range that ends early still gets
				// a trailing space.
				if (i < bytes.Length - 1)
				{
					builder.Append(' ');
				}
			}
			return builder.ToString();
		}
		/// <summary>
		/// Converts a hex string to a byte array
		/// </summary>
		/// <param name="hexString">String of form 0x00 1D FF etc</param>
		/// <returns>byte array</returns>
		public static byte[] HexStringToBytes(string hexString)
		{
			// Input is plain hex pairs such as "001DFF"; a "0x" prefix or spaces make byte.Parse
			// throw.
			if (hexString.Length % 2 != 0)
			{
				throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The binary key cannot have an odd number of digits: {0}", hexString));
			}

			byte[] HexAsBytes = new byte[hexString.Length / 2];
			for (int index = 0; index < HexAsBytes.Length; index++)
			{
				string byteValue = hexString.Substring(index * 2, 2);
				HexAsBytes[index] = byte.Parse(byteValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			}

			return HexAsBytes;
		}

		/// <summary>
		/// Converts a list of Strings wored as single bytes for length + the characters themselves into a .NET List&lt;String&gt;
		/// </summary>
		/// <param name="str">String that is in the format</param>
		/// <returns></returns>
		/// <remarks>
		/// Format is: (byte) # of strings, (byte)string length, (string)characters
		/// </remarks>
		public static List<String> ParseStringList(string str)
		{
			List<String> stringlist = new List<String>();
			// The first char holds the entry count. Each entry is a length char followed by that
			// many chars, so "\x02\x01A\x02BC" gives ["A","BC"]. An empty input throws.
			int count = (int)str[0];
			int idx = 1;
			for(int i = 0; i < count; i++)
			{
				int currentStrLength = (int)str[idx];
				idx++;
				stringlist.Add(str.Substring(idx, currentStrLength));
				idx += currentStrLength;
			}

			return stringlist;
		}

		/// <summary>
		/// Converts a list of Strings wored as single bytes for length + the characters themselves into a .NET List&lt;String&gt;
		/// </summary>
		/// <param name="bytes">Bytes that are in the format</param>
		/// <returns></returns>
		/// <remarks>
		/// Format is: (byte) # of strings, (byte)string length, (string)characters
		/// </remarks>
		public static List<String> ParseStringList(IList<byte> bytes)
		{
			// This is copied to a List so that GetRange can be used on any IList input.
			List<byte> byteList = new List<byte>(bytes);
			List<String> stringlist = new List<String>();
			int count = (int)byteList[0];
			int idx = 1;
			for(int i = 0; i < count; i++)
			{
				int currentStrLength = (int)byteList[idx];
				idx++;
				stringlist.Add(ByteMangle.ByteDataToString(byteList.GetRange(idx, currentStrLength)));
				idx += currentStrLength;
			}
			return stringlist;
		}


		/// <summary>
		/// Element i sets bit i, so {true,false,true} gives 5. Arrays of more than 32 elements wrap
		/// back onto the low bits, because shift counts are taken mod 32.
		/// </summary>
		public int BoolArrayToInt(bool[] values)
		{
			int returnInt = 0;

			for(int i = 0; i < values.Length; i++)
			{
				if(values[i])
					returnInt |= (1 << i);
			}			

			return returnInt;
		}
		#region Convert bool
		/// <summary>
		/// Returns a byte array of 1 if the value is true, otherwise 0
		/// </summary>
		/// <param name="boolValue"></param>
		/// <returns></returns>
		public static byte[] GetBytes(bool boolValue)
		{
			if(boolValue)
				return new byte[]{1};
			else
				return new byte[1];
		}

		/// <summary>
		/// Returns true if the byte is 1
		/// </summary>
		/// <param name="byteValue"></param>
		/// <returns></returns>
		public static bool ToBoolean(byte byteValue)
		{
			return (byteValue == 1);
		}
		#endregion
	}
	
}
