namespace EVTEVO.BitMangling
{
	/// <summary>
	/// CRC32 checksum calculator for Mono & Windows
	/// </summary>
	public class CRC32
	{
		/// <summary>
		/// This is the non-reflected CRC-32 polynomial: the table is built MSB-first, and input
		/// bytes are not bit-reversed.
		/// </summary>
		const uint DefaultPolynomial = 0x04C11DB7u;
		const uint DefaultSeed = 0xffffffffu;

		/// <summary>
		/// The table is static, but it is rebuilt by every constructor call. Instances made at the
		/// same time on different threads replace each other's table.
		/// </summary>
		private static uint[] crc_table;

		public CRC32()
		{
			gen_crc_table();
		}

		private void gen_crc_table()
		{
			// I know this is inefficient, 
			// but it is only done once, so who cares
			uint[] table = new uint[256];

			for(ushort i=0; i < 256; i++)
			{
				ushort j;
				// The table entry for byte i is i placed in the top 8 bits and then run through 8
				// shift/XOR steps.
				uint crc_accum = ((uint)i) << 24;
					
				for(j=0; j<8; j++)
				{
					if ((crc_accum&0x80000000) != 0)
						crc_accum = (crc_accum << 1) ^ DefaultPolynomial;
					else
						crc_accum <<= 1;
				}
				table[i] = crc_accum;
			}
			crc_table = table;
		}

		//	Updates the CRC32, I do prefer the static approach
		//	if you must have the overhead of an instance of this
		//	class then I highly recommend only instantiating it
		//	a single time and using it over and over
		public uint update_crc(byte[] buffer, uint length)
		{			
			uint crc_accum = DefaultSeed;
			
			// Only the first length bytes are used, and length must not exceed buffer.Length. The
			// seed is reset on every call, so calls do not chain.
			for(uint i = 0; i < length; i++)
			{
				uint b = (uint) ((crc_accum>>24) ^ buffer[i]) & 0xff;
				crc_accum = (crc_accum<<8) ^ crc_table[b];
			}
            // The final inversion pairs with the all-ones seed.
            crc_accum = ~crc_accum;

            return crc_accum;

		}
	}

}
