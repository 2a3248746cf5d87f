/*
 * Defines the game rounds. The base BoggleRound holds the board, indexed letters[x, y], with its
 * timing settings and variety code; each subclass fills the board its own way and supplies Points
 * and Another. Classic boards draw letters from a weighted pool. Wordle boards add two-letter
 * tiles encoded as digits and redraw until one appears. PowerGrid boards place vowels on an inner
 * ring with consonants elsewhere. TranslateVariantName turns the display names used by the dialogs
 * into the three-letter codes the rounds carry.
 */
using System;
using System.Windows.Forms;

namespace Wordle
{
	/// <summary>
	/// A BoggleRound is a set of Boggle letters, a board size, and a time limit.
	/// </summary>
	public abstract class BoggleRound // abstract
	{
		public int width, height;
		public string[,] letters; 
		public DateTime endtime;

        public string varietyName = "Unknown";
        public string varietyCode = "UNK";

		public int seconds = 180; // default three-minute rounds.
        public int minimumlength = 3;
        public bool active = false;

        public abstract int Points(string word);
        /// <summary>
        /// Returns a fresh round of the same kind, so a new board can be made without knowing the
        /// subclass.
        /// </summary>
        public abstract BoggleRound Another();

        /// <summary>
        /// Unknown names map to "UNK", the code a round starts with. "*" is passed through so it
        /// can act as a wildcard filter.
        /// </summary>
        public static string TranslateVariantName(string n)
        {
            switch(n)
            {
                case "Classic (4x4)":
                    return "C44";
                case "Classic (5x5)":
                    return "C55";
                case "Wordle":
                    return "WRD";
                case "PowerGrid":
                    return "PGR";
                case "*":
                    return "*";
            }
            return "UNK";
        }
	}

    /// <summary>
    /// Contains a startup board. It should be replaced with a wordle one,
    /// if one is available
    /// </summary>
    public class StartupRound : BoggleRound
    {
        public StartupRound()
            : base()
        {
            this.varietyName = "Startup"; 

			this.endtime = DateTime.Now;

            this.width = 4;
            this.height = 4;

            // Indexed letters[x, y] like the other rounds, so each inner array is a column of the
            // board and the rows read across it.
            this.letters = new string[4,4] {{"W","L","B","L"},
                        {"O","E","Y","S"},
                        {"R","1","E","O"},
                        {"D","0","O","N"}};
            this.active = false;
            // With no time, and every word scoring 0, this board only fills the grid until a real
            // round replaces it.
            this.seconds = 0;
        }

        public override BoggleRound Another()
        {
            return new StartupRound();
        }

        public override int Points(string word)
        {
            return 0;
        }

    }



    /// <summary>
	/// Generates a new, randomly generated boggle round; standard format.
	/// </summary>
	public class ClassicRound : BoggleRound
	{
		public static string[] cubes = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Qu", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};
		/// <summary>
		/// Each occurrence of a letter in this pool is one chance for rnd.Next, so letters that
		/// repeat more are drawn more often; Q becomes the "Qu" tile.
		/// </summary>
		public static string letterfrequency = "AAAAAAAABBBCCCDDDDEEEEEEEEEEFFGGGHHHIIIIIIIJKKLLLLLMMMNNNNNOOOOOOPPPQRRRRSSSSSTTTTTUUUUVVWWXYYYZ";

		/// <summary>
		/// Points by word length: the index is the length, and longer words use the last entry. On
		/// 4x4 a 5-letter word scores 2 and a 9-letter word 11; the 5x5 table gives nothing below
		/// four letters.
		/// </summary>
		public static int[] classic4scores = new int[] { 0, 0, 0, 1, 1, 2, 3, 5, 11 };
		public static int[] classic5scores = new int[] { 0, 0, 0, 0, 1, 2, 3, 5, 11 };  
		
		public ClassicRound(int width, int height)
		{
			this.height = height;
			this.width = width;

			letters = new string[width, height];
			Random rnd = new Random();
			
			for (int y = 0; y < height; ++y)
			{
				for (int x = 0; x < width; ++x)
				{
                    char ch = letterfrequency[rnd.Next(letterfrequency.Length)];
                    if (ch == 'Q') letters[x, y] = "Qu";
                    else letters[x, y] = "" + ch;

				}
			}

            varietyName = "Classic (" + width + "x" + height + ")";
            // "C" + width + height gives "C44" and "C55", matching TranslateVariantName.
            varietyCode = "C" + width + height;
			seconds = 180; // three minutes; standard

           // customized for 4x4 boards
           if (width == 4 && height == 4) 
           {
               minimumlength = 3;
           }
           // big boards
           else if (width == 5 && height == 5)
           {
               minimumlength = 4;
           }
           else
           {
               minimumlength = 3;
           }
		}

        public override int Points(string word)
        {
            // Only 4x4 and 5x5 boards have score tables; a board of any other size scores 0 for
            // every word.
            if (width == 4 && height == 4)
            {
                if (word.Length >= classic4scores.Length) return classic4scores[ classic4scores.Length - 1 ];

                return classic4scores[word.Length];
            } 
            else if (width == 5 && height == 5)
            {
                if (word.Length >= classic5scores.Length) return classic5scores[classic5scores.Length - 1];

                return classic5scores[word.Length];
            }
            else
            {
                return 0;
            }
        }

        public override BoggleRound Another()
        {
            return new ClassicRound(this.width, this.height);
        }

	}

	/// <summary>
	/// Generates a new, randomly generated boggle round; Wordle format.
	/// </summary>
	public class WordleRound : BoggleRound
	{
		/// <summary>
		/// Digits in this pool stand for two-letter tiles that EscapeLetter decodes; for example
		/// '1' becomes "Th".
		/// </summary>
		public static string letterfrequency = "AAAAAAAAAABBBCCCDDDDEEEEEEEEEEEEFFGGGHHHIIIIIIIIJKKLLLLLMMMNNNNNOOOOOOOPPPQRRRRSSSSSTTTTTUUUUUVVWWXYYYZ111222333445567";

		public static int[] scores = new int[] { 0, 0, 0, 1, 1, 2, 3, 5, 11 };

		public WordleRound()
		{
            varietyName = "Wordle";
            varietyCode = "WRD";

			this.endtime = DateTime.Now;
			this.seconds = 180;
			
			this.minimumlength = 4;
			this.width = 4;
			this.height = 4;

			letters = new string[width, height];
			Random rnd = new Random();
			
            bool has_number; // make sure one of them is a number
            // The whole board is redrawn until at least one digit is drawn, so every Wordle board
            // has a two-letter tile.
            do
            {
                has_number=false;
                for (int y = 0; y < height; ++y)
                {
                    for (int x = 0; x < width; ++x)
                    {
                        char ch = letterfrequency[rnd.Next(letterfrequency.Length)];
                        if (char.IsNumber(ch)) has_number = true;

                        letters[x, y] = EscapeLetter(ch);

                    }
                }
            } while (!has_number);
            active = false;
		}

        /// <summary>
        /// Maps each digit code to its two-letter tile and Q to "Qu"; any other character comes
        /// back as a one-character string.
        /// </summary>
        public static string EscapeLetter(char letter)
        {
            switch (letter)
            {
              
                case '1': return "Th";
                case '2': return "In";
                case '3': return "He";
                case '4': return "An";
                case '5': return "On";
                case '6': return "St";
                case '7': return "Nt";
                default: if(letter == 'Q') return "Qu"; else break;
            }
            return "" + letter;
        }

        public override int Points(string word)
        {
            // Words of nine letters or more score 11; a 4-letter word, the shortest allowed here,
            // scores 1.
            if (word.Length >= scores.Length) return scores[scores.Length - 1];

            return scores[word.Length];
        }

        public override BoggleRound Another()
        {
            return new WordleRound();
        }
	}

    /// <summary>
    /// A powergrid-style round. In this game, the vowels form a ring 
    /// around the centre of the grid. All other letters must be consonants.
    /// </summary>
    public class PowerGridRound : BoggleRound
    {
        /// <summary>
        /// One generator per round is shared by every tile of the board.
        /// </summary>
        private Random r = new Random();

        public PowerGridRound()
        {
            varietyName = "PowerGrid";
            varietyCode = "PGR";

            this.endtime = DateTime.Now;
            this.seconds = 180;

            this.minimumlength = 5;
            this.width = 5;
            this.height = 5;

            letters = new string[width, height];
        
            // On the 5x5 grid, the 16 border tiles and the centre (2, 2) get consonants, leaving
            // the 8 tiles around the centre as the vowel ring.
            for (int y = 0; y < height; ++y)
            {
                for (int x = 0; x < width; ++x)
                {
                    // is this an edge tile?
                    if (x==0||x==width-1||y==0||y==height-1)
                    {
                        // then it's a consonant
                        letters[x, y] = GetConsonant(r);
                        continue;
                    }

                    // if it's the pivot, it's consonant
                    if(x==2 && y==2)
                    {
                        letters[x, y] = GetConsonant(r);
                    }
                    else
                    {
                        letters[x, y] = GetVowel(r);
                    }

                }
            }
            active = false;
        }

        public static string vowelfrequency = "AAAAAAAAEEEEEEEEEEIIIIIIIOOOOOOUUUU";
        /// <summary>
        /// Consonants pass through EscapeLetter, so digits here become two-letter tiles and Q
        /// becomes "Qu"; vowels are used as drawn.
        /// </summary>
        public static string consonantfrequency = "BBBCCCDDDDFFGGGHHHJKKLLLLLMMMNNNNNPPPQRRRRSSSSSTTTTTVVWWXYYYZ112234567";
        public static int[] scores = new int[] { 0, 0, 0, 1, 1, 2, 3, 5, 11 };

        private static string GetVowel(Random r)
        {
            char ch = vowelfrequency[r.Next(vowelfrequency.Length)];
            return "" + ch;
        }

        private static string GetConsonant(Random r)
        {
            char ch = consonantfrequency[r.Next(consonantfrequency.Length)];
            return WordleRound.EscapeLetter(ch);
        }

        public override int Points(string word)
        {
            if (word.Length >= scores.Length) return scores[scores.Length - 1];

            return scores[word.Length];
        }

        public override BoggleRound Another()
        {
            return new PowerGridRound();
        }
    }
}
