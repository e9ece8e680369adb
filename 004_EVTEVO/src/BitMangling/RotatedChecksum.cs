/*
 * Keeps a one-byte running checksum that rotates left one bit before each byte is added.
 */
namespace EVTEVO.BitMangling
{	
	public class RotatedChecksum
	{
		private byte checksum;

		public byte Checksum
		{
			get { return checksum; }
			// no set, it's read only
		}

        public void AddAndRotate(byte b)
        {
            // Bit 7 wraps into bit 0, so 0x81 becomes 0x03 before b is added.
            byte temp = (byte)((checksum & 128) == 128 ? 0x1 : 0x0);
            checksum = (byte)(((checksum) << 1) + temp + b);                
        }
			
		public void Reset()
		{
			checksum = 0;
		}
            
    }
}
