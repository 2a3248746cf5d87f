using System;
using System.IO;

namespace Wordle
{
	/// <summary>
	/// Summary description for DictionaryIterator.
	/// </summary>
	public class DictionaryIterator
	{
		static byte[] b;
		static int blength;
		
		int inpos = 0;

		public static bool Setup( string path )
		{
			FileStream stream = null;
			try
			{
				// Open the dictionary file.
				stream = new FileStream(path, FileMode.Open, FileAccess.Read);

				// Read in the whole thing
				blength = (int)stream.Length;
				b = new Byte[blength];
				stream.Read(b, 0, blength);
				stream.Close();
				return true;
			}
			catch ( Exception )
			{
				if ( stream != null ) stream.Close();
				return false;
			}
		}

		public DictionaryIterator()
		{
		}

		/// <summary>
		/// A record is a count of leading letters kept from the previous word, then new letters,
		/// the last with bit 5 clear. After "cat", bytes 2,'r','T' give "cart".
		/// </summary>
		public bool Next( ref byte[] word, out int wordlen )
		{
			wordlen = 0;
			while ( inpos < blength )
			{
				wordlen = b[inpos++];
				// Convert to lowercase while reading in
				byte c;
				do
				{
					c = b[inpos++];
					word[wordlen++] = (byte)(c | 32);
				}
				while ( c == (c|32) );
				return wordlen > 0;
			}
			return false;
		}

		public int GetProgress()
		{
			return 100*inpos/blength;
		}
	}
}
