using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Byte (Binary) Encoding abstract class which Little & Big Endian can inherit from
	/// </summary>
	/// <remarks>
	/// This class converts data back and forth from byte arrays.  All data that is passed
	/// into it or returned, is in the endian context that the class supports, I.E., endian
	/// behavior is not inherit in C#, when you convert an integer to bytes usually its little
	/// endian, but this class supports converting integers to LittleEndian and BigEndian byte
	/// arrays which are different.
	/// </remarks>
	public abstract class ByteEncoder
	{
		private static char[] trimChars = new char[] {' ', '\0'};
		/// <summary>
		/// Fixed at 18 characters, which matches dateTimeLength; for example 20240131235959.123.
		/// Changing the pattern means changing that length too.
		/// </summary>
		private static string dateTimeFormat = "yyyyMMddHHmmss.fff";
		private static string dateFormat = "yyyyMMdd";
		public static int dateTimeLength = 18;
		public static int dateLength = 8;

		#region Inherited Abstract Methods
		public abstract short ToInt16(IList<byte> bytes, int startIndex);
		public abstract short ToInt16(IList<byte> bytes);

		public abstract int ToInt32(IList<byte> bytes, int startIndex);
		public abstract int ToInt32(IList<byte> bytes);

		public abstract long ToInt64(IList<byte> bytes, int startIndex);
		public abstract long ToInt64(IList<byte> bytes);

		public abstract string ToString(IList<byte> bytes, int startIndex, int count);

		public abstract byte[] GetBytes(short i);

		public abstract byte[] GetBytes(int i);

		public abstract byte[] GetBytes(long i);

		public abstract byte[] GetBytes(string str);
		#endregion

		#region Convert DateTime\Timestamp
		/// <summary>
		/// Parsing uses a fixed en-US culture, so the result does not depend on the machine's
		/// regional settings. Any text that does not match the pattern exactly throws
		/// FormatException.
		/// </summary>
		public DateTime ToDateTime(string tsString)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			return DateTime.ParseExact(tsString, dateTimeFormat, culture);
		}

		public DateTime ToDateTime(IList<byte> bytes)
		{
			// Each byte becomes one char, so the bytes must be single-byte digit text with no
			// padding or terminator.
			return ToDateTime(ByteMangle.ByteDataToString(bytes));
		}

		public byte[] GetBytes(DateTime ts)
		{
			return(ByteMangle.StringDataToBytes(FormatTimestamp(ts)));
		}

		public string FormatTimestamp(DateTime ts)
		{
			// The current culture is used here, so the formatting can differ from the fixed
			// culture used when parsing.
			return ts.ToString(dateTimeFormat);			
		}
		#endregion

		#region Convert bool
		/// <summary>
		/// A true value always encodes as 1 and a false value as 0, always one byte long.
		/// </summary>
		public byte[] GetBytes(bool boolValue)
		{
			if(boolValue)
				return new byte[]{1};
			else
				return new byte[1];
		}

		public bool ToBoolean(byte byteValue)
		{
			// Only 1 reads as true; any other nonzero byte reads as false.
			return (byteValue == 1);
		}
		#endregion
	}
}
