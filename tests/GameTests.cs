/*
 * Drives the main form, the board, the solver, the dictionary reader and each round variety
 * directly, with Game helpers building forms from preference text and word lists, tracing mouse
 * paths over a board and reaching private members by name. Several tests share the fixed round
 * from Game.Round, traced at points whose tiles the inline comments name. Form tests check the
 * menus, the threaded new-game path and word scoring, and the rest check tracing rules, the word
 * search, the prefix-compressed dictionary format and each variety's grid and points table.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Wordle.Tests
{
	public class BoggleFormTests
	{
		[Theory]
		[InlineData("Bob", false, true)]
		[InlineData("Cy", true, false)] // not among the players: the first one is taken
		public void StartsFromPrefsWithItsPlayersInThePlayerMenu(string selected, bool annChecked, bool bobChecked)
		{
			// The preference text lists two players under USERS, preceded by their count, and
			// names the chosen one under SELECTEDUSER.
			BoggleForm form = Game.Form("USERS\n2\nAnn\nBob\nSELECTEDUSER\n" + selected + "\n", "cat");

			Assert.Equal(new[] { "Game", "Player", "Help" }, form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			MenuItem[] players = form.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().ToArray();
			// Player names come first, followed by a separator and the list editor entry.
			Assert.Equal(new[] { "Ann", "Bob", "-", "Edit List..." }, players.Select(m => m.Text));
			Assert.Equal(new[] { annChecked, bobChecked }, players.Take(2).Select(m => m.Checked));
			Assert.Equal("Player: " + (annChecked ? "Ann" : "Bob"), ((Label)Game.Get(form, "playerLabel")).Text);
			Assert.Equal("Ready", ((Label)Game.Get(form, "statusLabel")).Text);
		}

		[Fact]
		public void NewGameIsSolvedOnItsThreadThenStartsAfterGetReady()
		{
			BoggleForm form = Game.Form(Game.Prefs, "cat");
			form.Show();
			// the Get Ready box is closed from its own modal loop
			Timer getReady = new Timer { Interval = 200 };
			// Closes every open form except the main one, which dismisses the Get Ready box while
			// its modal loop blocks the click handler.
			getReady.Tick += delegate { Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.Close()); };
			getReady.Start();
			// With this set, WinForms throws if the solver thread touches a control directly, so
			// the test fails unless results are sent back to the UI thread.
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				Game.Call(form, "classic4Item_Click", form, System.EventArgs.Empty);
				// Pumps messages for up to ten seconds so that the timer and any calls sent back
				// to the UI thread can run.
				System.DateTime end = System.DateTime.Now.AddSeconds(10);
				while (!form.boggleRound.active && System.DateTime.Now < end)
					Application.DoEvents();
			}
			finally
			{
				// The flag is static, so it is reset whatever the outcome to keep it from leaking
				// into other tests.
				Control.CheckForIllegalCrossThreadCalls = false;
				getReady.Dispose();
				form.Close();
			}

			Assert.True(form.boggleRound.active);
			Assert.Equal("Go!", ((Label)Game.Get(form, "statusLabel")).Text);
			Assert.Equal(180, form.hourGlass.Maximum);
		}

		[Fact]
		public void TracedWordIsCheckedAndScored()
		{
			BoggleForm form = Game.Form(Game.Prefs, "quit", "the", "then");
			form.boggleRound = Game.Round();
			// Stores the solver's result in solutions, the list that traced words are checked
			// against.
			Game.Set(form, "solutions", Game.Call(form, "SearchForSolutions"));
			form.boggleBoard.SetRound(form.boggleRound);
			// Enabling the round lets the board accept traces.
			form.SetEnableRound(true);

			Game.Trace(form.boggleBoard, 25, 25, 75, 25, 125, 25); // Qu I T
			Game.Trace(form.boggleBoard, 25, 25, 75, 25, 125, 25); // found already
			Game.Trace(form.boggleBoard, 75, 75, 125, 75); // "the", shorter than four

			Assert.Equal(new[] { "quit" }, ((ListBox)Game.Get(form, "foundWordsBox")).Items.Cast<string>());
			// Quit is counted once despite being traced twice, and its four letters earn 1 point.
			Assert.Equal("Score so far: 1", ((Label)Game.Get(form, "statusLabel")).Text);
		}
	}

	public class BoggleBoardTests
	{
		static ArrayList Traced(BoggleBoard board, params int[] points)
		{
			ArrayList words = new ArrayList();
			// Collects every word the board raises while the path is traced.
			board.WordTraced += delegate (string word) { words.Add(word); };
			Game.Trace(board, points);
			return words;
		}

		[Fact]
		public void OnlyTouchingTilesEnteredWellInsideAreAdded()
		{
			BoggleBoard board = new BoggleBoard(Game.Round());
			// Gives the board a size so that mouse points map onto tiles.
			board.Bounds = new Rectangle(4, 4, 200, 200);

			// from Qu: T does not touch it, I's corner is brushed past, then Th and E
			Assert.Equal(new[] { "QuThE" }, Traced(board, 25, 25, 125, 25, 52, 48, 75, 75, 125, 75).Cast<string>());
		}

		[Fact]
		public void PausedBoardRaisesNothing()
		{
			BoggleBoard board = new BoggleBoard(Game.Round());
			board.Bounds = new Rectangle(4, 4, 200, 200);
			board.Paused = true;

			// On a paused board even a full Qu-I-T path raises no word.
			Assert.Empty(Traced(board, 25, 25, 75, 25, 125, 25));
		}
	}

	public class SolverTests
	{
		[Fact]
		public void FindsExactlyTheWordsThatCanBeTraced()
		{
			BoggleForm form = Game.Form(Game.Prefs, "cord", "core", "hero", "quid", "quit", "quits", "tent", "the", "then", "thin");
			form.boggleRound = Game.Round();

			// hero: h alone is no tile; quid, thin: D and N do not touch I; tent: T twice; the: too short
			Assert.Equal(new[] { "cord", "core", "quit", "quits", "then" }, ((ArrayList)Game.Call(form, "SearchForSolutions")).Cast<string>());
		}

		[Fact]
		public void DictionaryIteratorReadsPrefixRecords()
		{
			string path = Path.GetTempFileName();
			// Each record starts with the count of letters kept from the previous word, then its
			// new letters, the last one in upper case, so 2 keeps ca from cat and adds rt, giving
			// cart.
			File.WriteAllBytes(path, new byte[] { 0, (byte)'c', (byte)'a', (byte)'T', 2, (byte)'r', (byte)'T', 0, (byte)'d', (byte)'o', (byte)'G' });

			Assert.Equal(new[] { "cat", "cart", "dog" }, Game.Words(path).Cast<string>());
		}

		[Fact]
		public void BufferedReaderEndsWithItsStream()
		{
			BufferedReader reader = new BufferedReader(new MemoryStream(new byte[] { 1, 2 }));

			Assert.Equal(new byte[] { 1, 2 }, new[] { reader.ReadByte(), reader.ReadByte() });
			// Reading past the last byte throws rather than returning a marker value.
			Assert.Throws<EndOfStreamException>(() => reader.ReadByte());
		}

		[Fact]
		public void ShippedDictionaryHoldsSortedWords()
		{
			// The path climbs from the test output folder to the repository's data folder.
			string[] words = Game.Words(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../data/wordle.dat")).Cast<string>().ToArray();

			Assert.True(words.Length > 10000);
			// Words compared ordinally must already be in the order the reader yields them.
			Assert.Equal(words.OrderBy(w => w, System.StringComparer.Ordinal), words);
			Assert.All(words, w => Assert.Matches("^[a-z]{3,}$", w));
			Assert.Contains("quit", words);
		}
	}

	public class RoundTests
	{
		static int[] Shape(BoggleRound r)
		{
			// Width, height and minimum word length, in that order.
			return new[] { r.width, r.height, r.minimumlength };
		}

		static int[] PointsByLength(BoggleRound r)
		{
			// Range(3, 7) yields lengths 3 through 9, and a string of repeated a leaves length as
			// the only thing that decides the points.
			return Enumerable.Range(3, 7).Select(n => r.Points(new string('a', n))).ToArray();
		}

		[Fact]
		public void EachVarietyDealsItsGrid()
		{
			Assert.Equal(new[] { 4, 4, 3 }, Shape(new ClassicRound(4, 4)));
			Assert.Equal(new[] { 5, 5, 4 }, Shape(new ClassicRound(5, 5)));
			WordleRound wordle = new WordleRound();
			Assert.Equal(new[] { 4, 4, 4 }, Shape(wordle));
			// At least one Wordle tile holds two letters.
			Assert.Contains(wordle.letters.Cast<string>(), t => t.Length == 2);

			PowerGridRound power = new PowerGridRound();
			Assert.Equal(new[] { 5, 5, 5 }, Shape(power));
			for (int y = 0; y < 5; y++)
				for (int x = 0; x < 5; x++)
				{
					// Vowels sit exactly on the eight tiles around the centre, so the outer ring
					// and the centre hold none.
					bool ring = x > 0 && x < 4 && y > 0 && y < 4 && !(x == 2 && y == 2);
					Assert.Equal(ring, "AEIOU".Contains(power.letters[x, y]));
				}
		}

		[Fact]
		public void EachVarietyScoresByItsTable()
		{
			// word lengths 3 to 9
			Assert.Equal(new[] { 1, 1, 2, 3, 5, 11, 11 }, PointsByLength(new ClassicRound(4, 4)));
			// The 5x5 grid needs four letters, so a three-letter word scores 0 there.
			Assert.Equal(new[] { 0, 1, 2, 3, 5, 11, 11 }, PointsByLength(new ClassicRound(5, 5)));
			Assert.Equal(new[] { 1, 1, 2, 3, 5, 11, 11 }, PointsByLength(new WordleRound()));
			Assert.Equal(new[] { 1, 1, 2, 3, 5, 11, 11 }, PointsByLength(new PowerGridRound()));
		}
	}
}
