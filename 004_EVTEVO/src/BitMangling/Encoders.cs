/*
 * Hands out one shared encoder per byte order. Each is created on its first request and reused
 * after that, and the null checks take no lock.
 */
namespace EVTEVO.BitMangling
{
	public class Encoders
	{
		private static ByteEncoder littleEncoder;
		private static ByteEncoder bigEncoder;

		public static ByteEncoder LittleEndian
		{
			get 
			{
				if(littleEncoder == null)
					littleEncoder = new LittleEndianByteEncoder();

				return littleEncoder;
			}
		}
		public static ByteEncoder BigEndian
		{
			get 
			{
				if(bigEncoder == null)
					bigEncoder = new BigEndianByteEncoder();

				return bigEncoder;
			}
		}
	}
}
