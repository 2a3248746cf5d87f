/*
 * Records which integers from 0 to maxInt are present, one bit per integer.
 */
namespace Wordle
{
	/// <summary>
	/// Summary description for IntBag.
	/// </summary>
	public class IntBag
	{
		byte[] b;

		public IntBag(int maxInt)
		{
			b = new byte[maxInt/8+1];
		}

		public void Set( int v )
		{
			// Value 13 maps to byte 1, bit 5, and Get reads that same bit.
			int j = v/8;
			int bit = v & 7;
			b[j] = (byte)(b[j] | (1 << bit));
		}

		public bool Get( int v )
		{
			int j = v/8;
			int bit = v & 7;
			return ( b[j] & (1 << bit) ) != 0;
												
		}
	}
}
