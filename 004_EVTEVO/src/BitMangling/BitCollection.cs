namespace EVTEVO.BitMangling
{
	/// <summary>
	/// Abstracts a set of bits stored in a 32 bit integer
	/// </summary>
	public class BitCollection
	{
		int bits;
		int maxBits;
		int bitMask;

		/// <summary>
		/// The mask keeps only the low maxBits bits; for maxBits 5 it is 0x1F. Value applies this
		/// mask, and ToArray does not.
		/// </summary>
		public BitCollection(int maxBits)
		{
			//	Only Used if caller didn't initialize bits
			//	through an integer, and wants all bits off
			this.maxBits = maxBits;
			//	This block gets the correct bitMask, which is used
			//	later to make sure all bits are off after the maxBits
			//	index.  EG:  Say the caller sets:  ~bits[4] &= bits[5]
			//				 Assuming the caller didn't empty the array,
			//				 This should stop the caller from XOR'ing on
			//				 bits 6, 7, 8 etc....

			//	This turns on all the bits to be used
			for(int i = 0; i < maxBits; i++)
				bitMask |= 1 << i;
		}

		/// <summary>
		/// The mask is applied only when Value is read, so bits above maxBits in value are kept
		/// internally.
		/// </summary>
		public BitCollection(int value, int maxBits)
		{
			bits = value;
			this.maxBits = maxBits;

			//	This turns on all the bits to be used
			for(int i = 0; i < maxBits; i++)
				bitMask |= 1 << i;
		}

		public bool this[int i]
		{
			get
			{				
				//	Returns True or False
				return ((bits & (1 << i)) == (1 << i));															
			}
			set
			{
				if(value)
					//	Shift a 1 on at position i
					bits |= (1 << i); 				
				else
					//	Shift a 0 on at position i
					bits &=  ~(1 << i); 
			}
		}

		public int Value
		{
			get
			{
				return bits & bitMask;
			}
		}

		public int MaxBits
		{
			get
			{
				return maxBits;
			}
		}

		public byte[] ToArray()
		{
			byte[] arr;
			// The output is low byte first, taking the fewest bytes that can hold maxBits. For
			// example, 12 bits gives 2 bytes.
			if(maxBits <= 8)
			{
				arr = new byte[1];
				arr[0] = (byte)(bits);
			}
			else if(maxBits <= 16)
			{
				arr = new byte[2];
				arr[0] = (byte)(bits);
				arr[1] = (byte)((bits & 0x0000FF00) >> 8);
			}
			else if(maxBits <= 24)
			{
				arr = new byte[3];
				arr[0] = (byte)(bits);
				arr[1] = (byte)((bits & 0x0000FF00) >> 8);
				arr[2] = (byte)((bits & 0x00FF0000) >> 16);
			}
			else
			{
				arr = new byte[4];
				arr[0] = (byte)(bits);
				arr[1] = (byte)((bits & 0x0000FF00) >> 8);
				arr[2] = (byte)((bits & 0x00FF0000) >> 16);
				arr[3] = (byte)((bits & 0xFF000000) >> 24);
			}
			return arr;
		}
	}
}
