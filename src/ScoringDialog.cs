/*
 * Builds the end-of-round results window from data passed to the constructor: found and missed
 * word lists, their point totals, and a histogram of word counts by length. The constructor stores
 * the arguments before calling InitializeComponent and Setup, because Setup reads those fields and
 * fills controls that InitializeComponent creates.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Wordle
{
	/// <summary>
	/// Summary description for ScoringDialog.
	/// </summary>
	public partial class ScoringDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabPage1;
		public System.Windows.Forms.Label totalPointsLabel;
		public System.Windows.Forms.ListBox unfoundWordsBox;
		public System.Windows.Forms.ListBox foundWordsBox;
		public System.Windows.Forms.Label unfoundPointsLabel;
		public System.Windows.Forms.Label foundPointsLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TabPage summaryPage;
		public System.Windows.Forms.TabPage histTab;
		private System.Windows.Forms.Label label4;

		public System.Windows.Forms.TabControl tabControl;
		public System.Collections.ArrayList foundWords;
		public System.Collections.ArrayList missedWords;
		public int foundScore;
		public int maxScore;

		public BoggleRound round;

		public ScoringDialog(BoggleRound round, System.Collections.ArrayList foundWords, System.Collections.ArrayList missedWords,
			int foundScore, int maxScore)
		{
			this.round = round;
			this.foundWords = foundWords;
			this.missedWords = missedWords;
			this.foundScore = foundScore;
			this.maxScore = maxScore;
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Setup();
		}

		/// <summary>
		/// Fills the word lists, the point labels and the histogram from the stored fields.
		/// </summary>
		private void Setup()
		{
			foreach(string word in foundWords)
				foundWordsBox.Items.Add(word);
			foreach(string word in missedWords)
				unfoundWordsBox.Items.Add(word);

			foundPointsLabel.Text = "Points: " + foundScore;
			// The missed-word score is not passed in; it is maxScore minus foundScore, so 30 and
			// 12 give 18.
			unfoundPointsLabel.Text = "Points: " + (maxScore - foundScore);
			totalPointsLabel.Text = "Total Points: " + foundScore + " of " + maxScore;

			// Starting one below the minimum makes the loop below run zero times when both lists
			// are empty; otherwise it runs up to the longest word, so minimum 3 and longest 6 give
			// columns 3, 4, 5 and 6.
			int longest = round.minimumlength - 1;
			foreach(string word in missedWords)
				longest = System.Math.Max(longest, word.Length);
			foreach(string word in foundWords)
				longest = System.Math.Max(longest, word.Length);

			// One column per word length, {found, all}, so red (found) stands in front of yellow.
			Histogram histogram = new Histogram();
			histogram.Bounds = new Rectangle(8, 8, 216, 192);
			histogram.LowValue = 0;
			// HighValue starts at zero and is raised to the tallest column total, so the scale
			// fits the largest bar.
			histogram.HighValue = 0;
			for(int length = round.minimumlength; length <= longest; length++)
			{
				double[] counts = new double[2];
				foreach(string word in foundWords)
					if(word.Length == length) counts[0]++;
				// counts[1] begins at the found count and then adds the missed words, so 2 found
				// and 3 missed give {2, 5}.
				counts[1] = counts[0];
				foreach(string word in missedWords)
					if(word.Length == length) counts[1]++;

				histogram.Add("" + length, counts);
				histogram.HighValue = System.Math.Max(histogram.HighValue, counts[1]);
			}
			histTab.Controls.Add(histogram);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScoringDialog));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.summaryPage = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.foundWordsBox = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.unfoundWordsBox = new System.Windows.Forms.ListBox();
			this.unfoundPointsLabel = new System.Windows.Forms.Label();
			this.foundPointsLabel = new System.Windows.Forms.Label();
			this.totalPointsLabel = new System.Windows.Forms.Label();
			this.histTab = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabControl.Controls.Add(this.summaryPage);
			this.tabControl.Controls.Add(this.histTab);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(242, 296);
			// 
			// summaryPage
			// 
			this.summaryPage.Controls.Add(this.label1);
			this.summaryPage.Controls.Add(this.foundWordsBox);
			this.summaryPage.Controls.Add(this.label2);
			this.summaryPage.Controls.Add(this.unfoundWordsBox);
			this.summaryPage.Controls.Add(this.unfoundPointsLabel);
			this.summaryPage.Controls.Add(this.foundPointsLabel);
			this.summaryPage.Controls.Add(this.totalPointsLabel);
			this.summaryPage.Location = new System.Drawing.Point(4, 4);
			this.summaryPage.Size = new System.Drawing.Size(234, 270);
			this.summaryPage.Text = "Score Summary";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 132);
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.Text = "Your words";
			// 
			// foundWordsBox
			// 
			this.foundWordsBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular);
			this.foundWordsBox.Location = new System.Drawing.Point(8, 152);
			this.foundWordsBox.Size = new System.Drawing.Size(104, 72);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(120, 132);
			this.label2.Size = new System.Drawing.Size(88, 20);
			this.label2.Text = "Missed words";
			// 
			// unfoundWordsBox
			// 
			this.unfoundWordsBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular);
			this.unfoundWordsBox.Location = new System.Drawing.Point(120, 152);
			this.unfoundWordsBox.Size = new System.Drawing.Size(104, 72);
			// 
			// unfoundPointsLabel
			// 
			this.unfoundPointsLabel.Location = new System.Drawing.Point(121, 225);
			this.unfoundPointsLabel.Text = "Points";
			// 
			// foundPointsLabel
			// 
			this.foundPointsLabel.Location = new System.Drawing.Point(8, 226);
			this.foundPointsLabel.Size = new System.Drawing.Size(104, 19);
			this.foundPointsLabel.Text = "Points";
			// 
			// totalPointsLabel
			// 
			this.totalPointsLabel.Location = new System.Drawing.Point(8, 248);
			this.totalPointsLabel.Size = new System.Drawing.Size(208, 20);
			this.totalPointsLabel.Text = "Total Points:";
			// 
			// histTab
			// 
			this.histTab.Controls.Add(this.label4);
			this.histTab.Location = new System.Drawing.Point(4, 4);
			this.histTab.Size = new System.Drawing.Size(234, 270);
			this.histTab.Text = "Histogram";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(8, 208);
			this.label4.Size = new System.Drawing.Size(216, 56);
			this.label4.Text = "The total height of each bar represents the number of words of a given length tha" +
				"t were in the puzzle. Red represents words you found; yellow, words you missed.";
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Size = new System.Drawing.Size(232, 278);
			this.tabPage1.Text = "Summary";
			// 
			// ScoringDialog
			// 
			this.ClientSize = new System.Drawing.Size(242, 296);
			this.Controls.Add(this.tabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Text = "Round Over!";

		}
		#endregion
	}
}
