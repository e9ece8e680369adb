using System;

namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Binary Coded Decimal helper class
	/// </summary>
    public class BCD
	{
		/// <summary>
		/// Converts a byte to BCD into an integer representing decimal values
		/// </summary>
		/// <param name="value">byte in BCD format to convert</param>
		/// <returns>decimal value because integers in C# are decimal</returns>
		public static int BCDToInt(byte value)
		{
			// Each nibble is taken as one decimal digit, so 0x42 gives 4*10 + 2 = 42. Nibbles
			// above 9 are not rejected; 0x1F gives 10 + 15 = 25.
			return (value & 0x0f) + ((value >> 4) * 10);
		}

		/// <summary>
		/// Takes an int (0-99) and converts it to BCD
		/// </summary>
		/// <param name="value">The value to convert to BCD rounded to integers</param>
		/// <returns>A byte containing the BCD format value</returns>
		public static byte IntToBCD(int value)
		{
			if(value > 99 || value < 0)
				throw new ArgumentOutOfRangeException("Cannot encode a value greater than 99 or less than 0 to BCD");

			// The tens digit goes in the high nibble: 57 gives 5 << 4 = 0x50.
			byte returnValue = (byte)((value / 10) << 4);

			// The units digit fills the low nibble, so 57 becomes 0x57.
			returnValue = (byte)(returnValue | (value % 10));
			
			return returnValue;
		}
	}
}
