/*
 * Exercises the end-of-round scoring dialog and the high-score dialogs through their controls and
 * their private fields, which Game helpers read or invoke by name. Scoring tests build a dialog
 * from a round, lists of found and missed words and two numbers, then check its lists, point
 * labels and histogram columns. High-score tests write to the shared score and history files, then
 * check the plot, the ranked table and which scores qualify.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Wordle.Tests
{
	public class ScoringDialogTests
	{
		/// <summary>
		/// Assumes the histogram tab holds exactly one Histogram, since Single throws on none or
		/// several.
		/// </summary>
		static Histogram HistogramOf(ScoringDialog d)
		{
			return d.histTab.Controls.OfType<Histogram>().Single();
		}

		[Fact]
		public void ShowsFoundAndMissedWordsWithTheirPoints()
		{
			ScoringDialog d = new ScoringDialog(new ClassicRound(4, 4), new ArrayList { "cat" }, new ArrayList { "dogs", "horse" }, 1, 4);

			Assert.Equal(new[] { "cat" }, d.foundWordsBox.Items.Cast<string>());
			Assert.Equal(new[] { "dogs", "horse" }, d.unfoundWordsBox.Items.Cast<string>());
			// The missed 3 points are dogs (1) plus horse (2) under the 4x4 table, while the total
			// line takes its 1 and 4 from the last two constructor arguments.
			Assert.Equal(new[] { "Points: 1", "Points: 3", "Total Points: 1 of 4" },
				new[] { d.foundPointsLabel.Text, d.unfoundPointsLabel.Text, d.totalPointsLabel.Text });
			// a column for lengths 3, 4 and 5, each {found, all}
			Assert.Equal(new[] { new double[] { 1, 1 }, new double[] { 0, 1 }, new double[] { 0, 1 } },
				((ArrayList)Game.Get(HistogramOf(d), "columnValues")).Cast<double[]>());
		}

		[Fact]
		public void RoundWithNoWordsPaintsItsHistogram()
		{
			// The test passes as long as painting a histogram whose columns are all empty raises
			// no exception.
			Histogram h = HistogramOf(new ScoringDialog(new ClassicRound(4, 4), new ArrayList(), new ArrayList(), 0, 0));

			using (Bitmap b = new Bitmap(h.Width, h.Height))
			using (Graphics g = Graphics.FromImage(b))
				Game.Call(h, "OnPaint", new PaintEventArgs(g, h.ClientRectangle));
		}
	}

	public class HighScoreTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each one starts with no saved high scores
		/// and an empty history file.
		/// </summary>
		public HighScoreTests()
		{
			File.Delete(HighScoreDialog.HISCOREPATH);
			File.WriteAllText(HighScoreDialog.HISTORYPATH, "");
		}

		static HighScoreDialog Open(string player, string variety)
		{
			return new HighScoreDialog(player, variety, new ArrayList { "Ann", "*" }, new ArrayList { "Classic (4x4)", "Wordle", "*" }, -1, -1);
		}

		[Fact]
		public void RoundScoreIsPlottedOnTheScoreHistoryTab()
		{
			BoggleRound round = new ClassicRound(4, 4);
			HighScoreDialog.ReportGameScore("Ann", round.varietyCode, 50, 250);
			HighScoreDialog.ReportGameScore("Bob", round.varietyCode, 25, 250);

			Bitmap plot = (Bitmap)Game.Get(Open("Ann", round.varietyName), "bmap");
			// 250 possible of 500 across 224 pixels, 50 scored of 100 up 144; Bob's is not Ann's
			Assert.Equal(Color.Blue.ToArgb(), plot.GetPixel(112, 72).ToArgb());
			// Bob's 25 would sit 36 pixels up, at row 108, so white there shows only the chosen
			// player's scores are drawn.
			Assert.Equal(Color.White.ToArgb(), plot.GetPixel(112, 108).ToArgb());
		}

		[Fact]
		public void SavedEntriesAreListedBestFirstForTheirVarietyOnly()
		{
			HighScoreDialog.SaveHighScore("Wordle", 5, "Ann", "quit");
			HighScoreDialog.SaveHighScore("Wordle", 9, "Bob", "quits");
			HighScoreDialog.SaveHighScore("PowerGrid", 7, "Cy", "horse");

			HighScoreDialog d = Open("Ann", "Wordle");
			((ComboBox)Game.Get(d, "highScoreVarietyBox")).SelectedIndex = 2; // Wordle

			// Only the two Wordle entries are listed, with 9 ranked above 5, so PowerGrid's 7 is
			// left out and the third row stays blank.
			Assert.Equal(new[] { "1", "2", "" }, d.poss.Take(3).Select(l => l.Text));
			Assert.Equal(new[] { "Bob", "Ann", "" }, d.who.Take(3).Select(l => l.Text));
			Assert.Equal(new[] { "9", "5", "" }, d.score.Take(3).Select(l => l.Text));
		}

		[Fact]
		public void HurrahClosesTheNewHighScoreDialog()
		{
			NewHighScoreDialog d = new NewHighScoreDialog();
			// The form is shown first so that the button hiding it shows up as a change in
			// Visible.
			d.Show();
			((Button)Game.Get(d, "okayButton")).PerformClick();

			Assert.False(d.Visible);
		}

		[Fact]
		public void OnlyAScoreThatEntersTheBestTenQualifies()
		{
			// Ten scores from 10 to 19 fill the Wordle table, so 9 falls below its lowest and
			// fails while 11 beats the 10; the empty PowerGrid table takes any score above zero.
			for (int s = 10; s < 20; s++)
				HighScoreDialog.SaveHighScore("Wordle", s, "Ann", "quit");

			Assert.False(HighScoreDialog.IsHighScore("Wordle", 9));
			Assert.True(HighScoreDialog.IsHighScore("Wordle", 11));
			Assert.True(HighScoreDialog.IsHighScore("PowerGrid", 1));
			Assert.False(HighScoreDialog.IsHighScore("PowerGrid", 0));
		}
	}
}
