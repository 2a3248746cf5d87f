/*
 * Runs a timed word-grid game. A menu handler picks a round type, and StartNewGame starts a solve
 * thread at below-normal priority. That thread scans the dictionary for every word that can be
 * traced on the board, then calls back to the UI thread through Invoke to start the countdown.
 * During play, traced words are checked against the solution list and scored. When time runs out
 * or End is pressed, StopGame totals found against remaining points, reports scores and offers
 * another round. The player list and the selected player are read from a prefs text file at
 * startup and rewritten after each change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace Wordle
{
	public partial class BoggleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem gameItem;
		private System.Windows.Forms.MenuItem highscoreSeparateItem;
		private System.Windows.Forms.MenuItem quitItem;
		private System.Windows.Forms.ListBox foundWordsBox;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem newItem;
		private System.Windows.Forms.Button endRoundButton;
		/// <summary>
		/// Board control; its WordTraced event feeds boggleBoard_WordTraced while a round is
		/// active.
		/// </summary>
		public BoggleBoard boggleBoard;
		private System.Windows.Forms.Timer hourGlassUpdateTimer;
		public HourGlass hourGlass;
		private System.Windows.Forms.MenuItem classic4Item;
		private System.Windows.Forms.MenuItem classic5Item;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Current round. Each new-game handler and Another() replace it, and its active flag gates
		/// scoring and the timer tick.
		/// </summary>
		public BoggleRound boggleRound;
		/// <summary>
		/// Words traceable on the current board. The solve thread replaces the whole list, and both
		/// word checking and final scoring read it.
		/// </summary>
		protected ArrayList solutions;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.MenuItem aboutItem;
		private MenuItem helpScoringItem;
		private MenuItem wordle4Item;
		private Label minWordLengthLabel;
		private MenuItem powerGridItem;
		private Button pauseButton;


		// where is the dictionary located?
		public static string DICTIONARYPATH = @"\Program Files\Wordle\wordle.dat";

		// JUST IS CASE I SHOULD CHANGE THIS
		public static string PREFSPATH = @"\Program Files\Wordle\wordle_prefs.txt";

		protected ArrayList dictionary = null;

		protected ArrayList dictionaryIndex = null;

		// signalled when solving is completed
		protected System.Threading.AutoResetEvent findSolutionsThreadEvent = new System.Threading.AutoResetEvent(false);

		protected bool quitting = false;

		protected System.Threading.Thread loadDictionaryThread = null;


		protected DateTime findSolutionsStartTime;
		protected DateTime loadDictionaryStartTime = DateTime.Now;
		/// <summary>
		/// Moment Pause was pressed; resuming adds the paused span to the round's end time.
		/// </summary>
		protected DateTime pausedTime;


		/// <summary>
		/// Non-null while a puzzle is being solved; AbortCurrentGameIfAny and quitThread treat it
		/// as a busy flag.
		/// </summary>
		protected System.Threading.Thread solveThread = null;
		protected int currentScore = 0;
		/// <summary>
		/// Stays -1 until a round has ended; it is passed to HighScoreDialog together with
		/// lastGameMax.
		/// </summary>
		protected int lastGameScore = -1;
		protected int lastGameMax = -1;
		protected string lastVariety = "Classic (4x4)"; // a display name, as varietyName: "Classic (5x5)", "Wordle", "PowerGrid"

		/// <summary>
		/// Player names from the prefs file. LoadPrefs and editPlayersItem_Click each add "Default"
		/// when it would be empty, so UpdatePlayersMenu can rely on a first entry.
		/// </summary>
		protected ArrayList players = null;
		private MenuItem quitSeparateItem;
		private MenuItem highscoreItem;
		private Label playerLabel;
		private MenuItem editPlayersItem;
		private MenuItem playersItem;
		private MenuItem separateItem;
		private string currentPlayer = "";

		/// <summary>
		/// Pairs a byte prefix with an int index; the constructor clones the prefix so later writes
		/// to the caller's array do not change the entry.
		/// </summary>
		public class DictionaryIndexEntry
		{
			public byte[] prefix;
			public int index;

			public DictionaryIndexEntry(byte[] prefix, int index)
			{
				this.prefix = (byte[])prefix.Clone();
				this.index = index;
			}
		}



		/// <summary>
		/// InitializeComponent must run before LoadPrefs, because LoadPrefs fills playersItem and
		/// playerLabel. A StartupRound is assigned so that boggleRound is non-null before
		/// SetEnableRound touches it.
		/// </summary>
		public BoggleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			LoadPrefs();

			boggleRound = new StartupRound();

			solutions = new ArrayList();



			boggleBoard = new BoggleBoard(boggleRound);
			boggleBoard.Bounds = new Rectangle(4,4,200,200);
			boggleBoard.WordTraced += new Wordle.BoggleBoard.WordTracedEvent(boggleBoard_WordTraced);
			Controls.Add(this.boggleBoard);

			hourGlass = new HourGlass();
			hourGlass.Maximum = 180;
			hourGlass.Value = 180;
			hourGlass.Bounds = new Rectangle(210, 14, 20, 170);
			Controls.Add(this.hourGlass);

      this.hourGlassUpdateTimer.Tick += new EventHandler(hourGlassUpdateTimer_Tick);
			this.hourGlassUpdateTimer.Enabled = false;

			SetEnableRound(false);
      this.newItem.Enabled = false;

			foundWordsBox.Items.Clear();

      statusLabel.Text = "Loading Dictionary...";
      // Keeps asking for the dictionary file until Setup accepts the path; cancelling the file
      // dialog exits the process.
      while(!DictionaryIterator.Setup(DICTIONARYPATH)) {

        MessageBox.Show("Please Locate Dictionary File", "Error!", MessageBoxButtons.OK,MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        openFileDialog.Filter = "Dat Files (*.dat) | *.dat | All Files | *.*";

        DialogResult result = this.openFileDialog.ShowDialog();
        if(result != DialogResult.OK) {
          Environment.Exit(0);
          return;
        }
        DICTIONARYPATH = this.openFileDialog.FileName;
      }

      this.newItem.Enabled = true;
      statusLabel.Text = "Ready";
		}

		/// <summary>
		/// Keeps the round's active flag, the countdown timer and both round buttons switched
		/// together.
		/// </summary>
		public void SetEnableRound(bool v)
		{
			boggleRound.active = v;
			hourGlassUpdateTimer.Enabled = v;
			endRoundButton.Enabled = v;
			this.pauseButton.Enabled = v;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BoggleForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.gameItem = new System.Windows.Forms.MenuItem();
			this.newItem = new System.Windows.Forms.MenuItem();
			this.classic4Item = new System.Windows.Forms.MenuItem();
			this.classic5Item = new System.Windows.Forms.MenuItem();
			this.wordle4Item = new System.Windows.Forms.MenuItem();
			this.powerGridItem = new System.Windows.Forms.MenuItem();
			this.highscoreSeparateItem = new System.Windows.Forms.MenuItem();
			this.highscoreItem = new System.Windows.Forms.MenuItem();
			this.quitSeparateItem = new System.Windows.Forms.MenuItem();
			this.quitItem = new System.Windows.Forms.MenuItem();
			this.playersItem = new System.Windows.Forms.MenuItem();
			this.separateItem = new System.Windows.Forms.MenuItem();
			this.editPlayersItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.helpScoringItem = new System.Windows.Forms.MenuItem();
			this.foundWordsBox = new System.Windows.Forms.ListBox();
			this.endRoundButton = new System.Windows.Forms.Button();
			this.hourGlassUpdateTimer = new System.Windows.Forms.Timer();
			this.statusLabel = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.minWordLengthLabel = new System.Windows.Forms.Label();
			this.pauseButton = new System.Windows.Forms.Button();
			this.playerLabel = new System.Windows.Forms.Label();
			// 
			// mainMenu 
			// 
			this.mainMenu.MenuItems.Add(this.gameItem);
			this.mainMenu.MenuItems.Add(this.playersItem);
			this.mainMenu.MenuItems.Add(this.helpItem);
			// 
			// gameItem 
			// 
			this.gameItem.MenuItems.Add(this.newItem);
			this.gameItem.MenuItems.Add(this.highscoreSeparateItem);
			this.gameItem.MenuItems.Add(this.highscoreItem);
			this.gameItem.MenuItems.Add(this.quitSeparateItem);
			this.gameItem.MenuItems.Add(this.quitItem);
			this.gameItem.Text = "Game";
			// 
			// newItem 
			// 
			this.newItem.MenuItems.Add(this.classic4Item);
			this.newItem.MenuItems.Add(this.classic5Item);
			this.newItem.MenuItems.Add(this.wordle4Item);
			this.newItem.MenuItems.Add(this.powerGridItem);
			this.newItem.Text = "New";
			// 
			// classic4Item 
			// 
			this.classic4Item.Text = "Classic (4x4)";
			this.classic4Item.Click += new System.EventHandler(this.classic4Item_Click);
			// 
			// classic5Item 
			// 
			this.classic5Item.Text = "Classic (5x5)";
			this.classic5Item.Click += new System.EventHandler(this.classic5Item_Click);
			// 
			// wordle4Item 
			// 
			this.wordle4Item.Text = "Wordle (4x4)";
			this.wordle4Item.Click += new System.EventHandler(this.wordle4Item_Click);
			// 
			// powerGridItem 
			// 
			this.powerGridItem.Text = "PowerGrid (5x5)";
			this.powerGridItem.Click += new System.EventHandler(this.powerGridItem_Click);
			// 
			// highscoreSeparateItem 
			// 
			this.highscoreSeparateItem.Text = "-";
			// 
			// highscoreItem 
			// 
			this.highscoreItem.Text = "High Scores...";
			this.highscoreItem.Click += new System.EventHandler(this.highscoreItem_Click);
			// 			
			// quitSeparateItem
			// 
			this.quitSeparateItem.Text = "-";
			// 
			// quitItem 
			// 
			this.quitItem.Text = "Quit";
			this.quitItem.Click += new System.EventHandler(this.quitItem_Click);
			// 
			// playersItem 
			// 
			this.playersItem.MenuItems.Add(this.separateItem);
			this.playersItem.MenuItems.Add(this.editPlayersItem);
			this.playersItem.Text = "Player";
			//
			// separateItem
			//
			this.separateItem.Text = "-";
			// 
			// editPlayersItem 
			// 
			this.editPlayersItem.Text = "Edit List...";
			this.editPlayersItem.Click += new System.EventHandler(this.editPlayersItem_Click);
			// 
			// helpItem 
			// 
			this.helpItem.MenuItems.Add(this.aboutItem);
			this.helpItem.MenuItems.Add(this.helpScoringItem);
			this.helpItem.Text = "Help";
			// 
			// aboutItem 
			// 
			this.aboutItem.Text = "About...";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
			// 
			// helpScoringItem 
			// 
			this.helpScoringItem.Text = "Scoring...";
			this.helpScoringItem.Click += new System.EventHandler(this.helpScoringItem_Click);
			// 
			// foundWordsBox 
			// 
			this.foundWordsBox.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular);
			this.foundWordsBox.Location = new System.Drawing.Point(8, 208);
			this.foundWordsBox.Size = new System.Drawing.Size(128, 58);
			// 
			// endRoundButton 
			// 
			this.endRoundButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.endRoundButton.Location = new System.Drawing.Point(197, 223);
			this.endRoundButton.Size = new System.Drawing.Size(40, 20);
			this.endRoundButton.Text = "End";
			this.endRoundButton.Click += new System.EventHandler(this.endRoundButton_Click);
			// 
			// hourGlassUpdateTimer 
			// 
			this.hourGlassUpdateTimer.Interval = 500;
			// 
			// statusLabel 
			// 
			this.statusLabel.Location = new System.Drawing.Point(8, 192);
			this.statusLabel.Size = new System.Drawing.Size(200, 16);
			this.statusLabel.Text = "Status";
			// 
			// minWordLengthLabel 
			// 
			this.minWordLengthLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.minWordLengthLabel.Location = new System.Drawing.Point(141, 206);
			this.minWordLengthLabel.Size = new System.Drawing.Size(96, 16);
			this.minWordLengthLabel.Text = "Minimum length: 3";
			// 
			// pauseButton 
			// 
			this.pauseButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.pauseButton.Location = new System.Drawing.Point(141, 223);
			this.pauseButton.Size = new System.Drawing.Size(48, 20);
			this.pauseButton.Text = "Pause";
			this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
			// 
			// playerLabel
			// 
			this.playerLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.playerLabel.Location = new System.Drawing.Point(141, 247);
			this.playerLabel.Size = new System.Drawing.Size(123, 16);
			this.playerLabel.Text = "Player: Dana";
			this.playerLabel.ParentChanged += new EventHandler(playerLabel_ParentChanged);
			// 
			// Controls 
			// 
			this.Controls.Add(this.playerLabel);
			this.Controls.Add(this.pauseButton);
			this.Controls.Add(this.minWordLengthLabel);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.endRoundButton);
			this.Controls.Add(this.foundWordsBox);
			// 
			// BoggleForm 
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Text = "Wordle";
			this.Load += new EventHandler(BoggleForm_Load);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new BoggleForm());
		}

		private void quitItem_Click(object sender, System.EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			// Quitting runs on its own thread because quitThread sleeps while waiting. Sleeping on
			// the UI thread would block the solve thread's Invoke calls, so solveThread would
			// never clear.
			System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(this.quitThread));
			t.Start();
		}

		private void quitThread()
		{
			quitting = true;


			// wait for dictionary thread to go away 
			while(loadDictionaryThread != null)
				System.Threading.Thread.Sleep(100);

			// wait for solve thread to go away
			while(solveThread != null) {
				System.Threading.Thread.Sleep(100);
			}

			Application.Exit();
		}



		/// <summary>
		/// Checks run in a fixed order: single letters are ignored silently, words that are too
		/// short flash red, repeats flash blue, and words not in solutions flash red. Only a word
		/// that passes all of these is scored, listed and flashed green.
		/// </summary>
		private void boggleBoard_WordTraced(string word)
		{
			word = word.ToLower();

			if(boggleRound.active) {
				if(word.Length == 1)
					return;

				if(word.Length < boggleRound.minimumlength) {
					boggleBoard.Flash(Color.Red);
					return;
				}

				if(foundWordsBox.Items.Contains(word)) {
					boggleBoard.Flash(Color.Blue);
					return;
				}

				if(!solutions.Contains(word)) {
					boggleBoard.Flash(Color.Red);
					return;
				}

				this.currentScore = this.currentScore + boggleRound.Points(word);
				statusLabel.Text = "Score so far: "+this.currentScore;

				foundWordsBox.Items.Add(word);
				// Scrolls the list so the newest word stays visible.
				foundWordsBox.TopIndex = foundWordsBox.Items.Count-1;

				boggleBoard.Flash(Color.LightGreen);
			}
		}

		/// <summary>
		/// Runs on the solve thread, so every UI change goes through Invoke. The hourglass doubles
		/// as a progress bar with Maximum 10, and SearchForSolutions advances it by one each time
		/// GetProgress()/10 rises.
		/// </summary>
		private void FindSolutionsThreadProc()
		{
			// This runs on the solve thread, so the hourglass is reset through Invoke on the UI thread.
			Invoke((MethodInvoker)delegate {
				this.hourGlass.Maximum = 10;
				this.hourGlass.Value = 0;
			});

			solutions = SearchForSolutions();
			findSolutionsThreadEvent.Set();
			// Invoke blocks until StartNewGamePartTwo returns on the UI thread, including its
			// modal prompt.
			Invoke(new EventHandler(this.StartNewGamePartTwo));
			// A new game started since then has its own solve thread, which is left in place.
			System.Threading.Interlocked.CompareExchange(ref this.solveThread, null, System.Threading.Thread.CurrentThread);
		}


		private void FindSolutionsUpdateHourglass(object o, System.EventArgs e)
		{
			hourGlass.Value++;
		}



		/// <summary>
		/// The caller must already have assigned boggleRound. solveThread is set before Start so
		/// the new thread's CompareExchange at its end finds itself there.
		/// </summary>
		private void StartNewGame()
		{
			minWordLengthLabel.Text = "Minimum length: "+boggleRound.minimumlength;
			statusLabel.Text = "Creating new puzzle...";

			this.solveThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.FindSolutionsThreadProc));

			this.findSolutionsStartTime = DateTime.Now;
			this.solveThread.Priority = System.Threading.ThreadPriority.BelowNormal;
			this.solveThread.Start();
		}


		/// <summary>
		/// Runs on the UI thread after solving. The end time is computed only after the Get Ready
		/// box is dismissed, so time spent on the prompt is not taken from the round.
		/// </summary>
		private void StartNewGamePartTwo(object o, System.EventArgs e)
		{
			TimeSpan solveTime = DateTime.Now.Subtract(this.findSolutionsStartTime);

			// Clearing solveThread lets AbortCurrentGameIfAny accept a new game again. The solve
			// thread clears it again once Invoke returns, unless a new game has started by then.
			this.solveThread = null;


			MessageBox.Show("Press OK to Start\r\n", "Get Ready! ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

			currentScore = 0;
			boggleRound.endtime = DateTime.Now.AddSeconds(boggleRound.seconds);
			hourGlass.Maximum = boggleRound.seconds;
			hourGlass.Value = boggleRound.seconds;
			boggleBoard.Paused = false;
			this.pauseButton.Text = "Pause";
			boggleBoard.SetRound(boggleRound);
			foundWordsBox.Items.Clear();
			foundWordsBox.Visible = true;

			hourGlassUpdateTimer.Enabled = true;
			SetEnableRound(true);
			
			statusLabel.Text = "Go!";
		}


		/// <summary>
		/// The final score is recomputed from the listed words rather than taken from currentScore.
		/// Remaining points are the points of solutions the player did not find.
		/// </summary>
		private void StopGame()
		{
			boggleBoard.Paused = false;
			this.pauseButton.Text = "Pause";
			foundWordsBox.Visible = true;

			hourGlassUpdateTimer.Enabled = false;
			SetEnableRound(false);

			// calculate score
			int foundScore = 0;
			int remainScore = 0;

			foreach(string word in foundWordsBox.Items)
				foundScore += boggleRound.Points(word);

			foreach(string word in solutions) {
				if(!foundWordsBox.Items.Contains(word))
					remainScore += boggleRound.Points(word);
			}

			int percentage = 0;
			if(foundScore + remainScore > 0)
				percentage = (100*foundScore / (foundScore + remainScore));

			statusLabel.Text = "Game Over: "+foundScore+"/"+(foundScore+remainScore)+" points";

			// convert into arrays for scoringDialog
			ArrayList gUsedWords = new ArrayList();
			foreach(String word in foundWordsBox.Items)
				gUsedWords.Add(word);
			// Sorted so the scoring dialog lists words alphabetically; because of the strict >
			// test below, ties for the longest word keep the alphabetically first.
			gUsedWords.Sort();

			ArrayList gRemainWords = new ArrayList();
			foreach(String word in solutions)
				if(!gUsedWords.Contains(word))
					gRemainWords.Add(word);

			// Post game score.
			lastGameScore = foundScore;
			lastGameMax = foundScore+remainScore;
			lastVariety = boggleRound.varietyName;
			// The total is reported under the round's varietyCode, while the high-score check and
			// save use varietyName.
			HighScoreDialog.ReportGameScore(currentPlayer, boggleRound.varietyCode, foundScore, foundScore+remainScore);
			if(HighScoreDialog.IsHighScore(boggleRound.varietyName, foundScore)) {
				string longestWord = "";
				foreach(string word in gUsedWords)
					if(word.Length > longestWord.Length)
						longestWord = word;

				NewHighScoreDialog hd = new NewHighScoreDialog();
				hd.ShowDialog();
				HighScoreDialog.SaveHighScore(boggleRound.varietyName, foundScore, hd.nameBox.Text, longestWord);
				hd.Dispose();
			}

      ScoringDialog sd = new ScoringDialog(boggleRound, gUsedWords, gRemainWords, foundScore, foundScore+remainScore);

			// Give player a chance to see scores
			sd.ShowDialog();
			sd.Dispose();


			DialogResult dr = MessageBox.Show("Another round?", "Quick Restart", 
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			// Yes starts the next round through the same path as the menu, using the round built
			// by Another().
			if(dr == DialogResult.Yes) {
				SetEnableRound(false);
				boggleRound = boggleRound.Another();
				StartNewGame();
			}
		}


		/// <summary>
		/// Fires every 500 ms. The remaining seconds are truncated toward zero, so 2.7 s shows as
		/// 2, and the round stops once the remaining time reaches zero or less.
		/// </summary>
		private void hourGlassUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			if(!boggleRound.active)
				return;

			TimeSpan ts = boggleRound.endtime.Subtract(DateTime.Now);
			hourGlass.Value = (int)ts.TotalSeconds;

			if(ts.TotalSeconds <= 0)
				StopGame();
		}


    // returns false if a game is being solved, or if
		// the user decided not to abort the round. Otherwise,
		// true.
		private bool AbortCurrentGameIfAny()
		{
			if(this.solveThread != null) {
				MessageBox.Show("Sorry, I'm in the middle of creating a game already.", "Oops!", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}

			// No prompt is needed when no round is running.
			if(!boggleRound.active)
				return true;

			DialogResult dr = MessageBox.Show("Abandon Current Game?", "Abandon?", 
				System.Windows.Forms.MessageBoxButtons.OKCancel, 
				System.Windows.Forms.MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1);

			if(dr == DialogResult.OK)
				return true;
			return false;
		}


		/// <summary>
		/// The button is enabled only during a round, so pressing it asks for confirmation and then
		/// ends and scores the round.
		/// </summary>
		private void endRoundButton_Click(object sender, System.EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			StopGame();
		}



		private void classic4Item_Click(object sender, System.EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			SetEnableRound(false);

			boggleRound = new ClassicRound(4,4);
			StartNewGame();
		}

		private void classic5Item_Click(object sender, System.EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			SetEnableRound(false);

			boggleRound = new ClassicRound(5,5);
			StartNewGame();
		}

		// does the byte array hold a matching string 
		// of bytes? (lower case letters only).
		protected bool Matches(ref byte[] word, int wordlen, int off, ref string letters)
		{
			if(off + letters.Length > wordlen)
				return false;

			for(int i = 0; i < letters.Length; i++) {
				if(Char.ToLower(letters[i]) != Char.ToLower((char)word[off+i]))
					return false;
			}
			return true;
		}


		// can the first wordlen bytes of word be traced on the board, each
		// tile touching the one before and no tile used twice?
		protected bool ContainsWord(ref byte[] word, int wordlen)
		{
			// Each call gets a fresh used grid, and every tile is tried as the starting tile.
			bool[,] used = new bool[boggleRound.width, boggleRound.height];
			for(int y = 0; y < boggleRound.height; y++)
				for(int x = 0; x < boggleRound.width; x++)
					if(ContainsWordFrom(ref word, wordlen, 0, x, y, used))
						return true;
			return false;
		}

		// does the rest of the word, from off on, start at tile (x,y)?
		protected bool ContainsWordFrom(ref byte[] word, int wordlen, int off, int x, int y, bool[,] used)
		{
			string letters = boggleRound.letters[x,y];
			if(used[x,y] || !Matches(ref word, wordlen, off, ref letters))
				return false;

			off += letters.Length;
			if(off == wordlen)
				return true;

			used[x,y] = true;
			for(int x2 = Math.Max(0,x-1); x2 <= Math.Min(boggleRound.width-1,x+1); x2++)
				for(int y2 = Math.Max(0,y-1); y2 <= Math.Min(boggleRound.height-1,y+1); y2++)
					if(ContainsWordFrom(ref word, wordlen, off, x2, y2, used))
						return true;
			used[x,y] = false;
			return false;
		}


		/// <summary>
		/// Builds a set of two-character codes, (first &lt;&lt; 8) ^ second, for every ordered pair
		/// of adjacent tiles. For a two-letter tile, the last letter is the first character of the
		/// pair and the tile's own pair is also added; a neighbour contributes only its first
		/// letter. With 8-bit characters the code is first*256+second, which fits the 256*256 bag.
		/// For example, 'a' next to 't' gives 97*256+116.
		/// </summary>
		protected IntBag PrecomputeBoardData()
		{
			int val = 0;

			int start_val = 0;

			char c = ' ';
			int i;

			IntBag ib = new IntBag(256*256);

			for(int y = 0; y < boggleRound.height; y++) {
				for(int x = 0; x < boggleRound.width; x++) {
					// calculate start_val[x,y]
					start_val = 0;
					if(boggleRound.letters[x,y].Length == 2) {
						val = 0;
						for(i = 0;i < 2; i++) {
							c = boggleRound.letters[x,y][i];
							c = Char.ToLower(c);
							val = ((val << 8) ^ c);
						}
						ib.Set(val);
						start_val = c;
					} else {
						c = boggleRound.letters[x,y][0];
						c = Char.ToLower(c);
						start_val = c;
					}

					// calc neighbor combos.
					int x0, y0, x1, y1;
				
					x0 = Math.Max(0,x-1);
					x1 = Math.Min(boggleRound.width-1,x+1);
					y0 = Math.Max(0,y-1);
					y1 = Math.Min(boggleRound.height-1,y+1);

					for(int x2 = x0; x2 <= x1; x2++) {
						for(int y2 = y0; y2 <= y1; y2++) {
							if(x2 == x && y2 == y)
								continue;

							val = start_val;
							c = boggleRound.letters[x2,y2][0];
							c = Char.ToLower(c);
							val = ((val << 8) ^ c);
							ib.Set(val);
						}
					}
				}
			}

			return ib;
		}

		/// <summary>
		/// A cheap filter run before the full trace. It rejects the word if any adjacent byte pair
		/// starting at index 1 up to wordlen-2 is missing from the bag. For "stone" it tests "to",
		/// "on" and "ne"; the pair at index 0 is not tested. Raw dictionary bytes are used without
		/// lowercasing.
		/// </summary>
		protected bool QuickTestBoard(ref IntBag ib, ref byte[] word, int wordlen)
		{
			int val;

			// quick check to eliminate most words
			for(int i = 1;i < wordlen-1; i++) {
				val = 0;
				for(int j = 0; j < 2; j++) {
					val = ((val << 8) ^ word[i+j]);
				}
				
				if(!ib.Get(val))
					return false;
			}
			return true;
		}


		/// <summary>
		/// Runs on the solve thread and reuses one 128-byte buffer for every dictionary word. A
		/// word must pass the minimum length, QuickTestBoard and ContainsWord in that order, from
		/// cheapest to costliest.
		/// </summary>
		protected ArrayList SearchForSolutions()
		{
			ArrayList foundWords = new ArrayList();

			IntBag ib = PrecomputeBoardData();
			byte[] word = new byte[128];

			DictionaryIterator di = new DictionaryIterator();

			int wordlen = 0;

			int lastProgress=0;

			while(di.Next(ref word, out wordlen)) {
				int progress = di.GetProgress()/10;
				if(progress > lastProgress) {
					Invoke(new EventHandler(this.FindSolutionsUpdateHourglass));
					lastProgress = progress;
				}

				if(wordlen < boggleRound.minimumlength)
					continue;

				if(!QuickTestBoard(ref ib, ref word, wordlen))
					continue;

				if(ContainsWord(ref word, wordlen)) {
					foundWords.Add(ByteArrayToString(word, wordlen));
				}
			}

			return foundWords;
		}

		/// <summary>
		/// Turns each byte into one char, one for one.
		/// </summary>
		private string ByteArrayToString(byte[] word, int wordlen)
		{
			StringBuilder sb =  new StringBuilder();
			for(int i = 0; i < wordlen; i++)
				sb.Append((char)word[i]);

			return sb.ToString();
		}


		private void checkWordsButton_Click(object sender, System.EventArgs e)
		{
			
		}

		private void helpScoringItem_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Length\t Points\r\n ---\t ---\r\n  3\t  1\r\n  4\t  1\r\n  5\t  2\r\n  6\t  3\r\n  7\t  5\r\n  8+\t  11\r\n", "Scoring", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Wordle v1.0\r\n(C) 2003 by Sam Carter\r\nsam.carter@mail.example\r\n\r\nhttp://www.wordgames.example/software\r\n\r\nThe word list is derived from the ENABLE2K \r\npublic domain scrabble dictionary.", "About", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		private void wordle4Item_Click(object sender, System.EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			SetEnableRound(false);

			boggleRound = new WordleRound();
			StartNewGame();
		}

		private void powerGridItem_Click(object sender, EventArgs e)
		{
			// abort the current game if appropriate
			if(!AbortCurrentGameIfAny())
				return;

			SetEnableRound(false);

			boggleRound = new PowerGridRound();
			StartNewGame();
		}		

		/// <summary>
		/// Resuming moves the end time later by the length of the pause. So if 40 s remained and
		/// the pause lasted 30 s, 40 s still remain. The word list is hidden while the round is
		/// paused.
		/// </summary>
		private void pauseButton_Click(object sender, System.EventArgs e)
		{
			if(boggleBoard.Paused) {
				boggleRound.endtime = boggleRound.endtime.Add(DateTime.Now.Subtract(pausedTime));
				boggleBoard.Paused = false;
				pauseButton.Text = "Pause";
				hourGlassUpdateTimer.Enabled = true;
				foundWordsBox.Visible = true;

			} else {
				hourGlassUpdateTimer.Enabled = false;
				pausedTime = DateTime.Now;
				boggleBoard.Paused = true;
				pauseButton.Text = "Resume";
				foundWordsBox.Visible = false;
			}
		}

		private void highscoreItem_Click(object sender, System.EventArgs e)
		{
			ArrayList sel = new ArrayList();
			sel.Add("Classic (4x4)");
			sel.Add("Classic (5x5)");
			sel.Add("Wordle");
			sel.Add("PowerGrid");

			sel.Add("*");

			// Cloned so the extra "*" entry does not end up in the stored player list; "*" is also
			// appended to the variety list.
			ArrayList playersList=(ArrayList)players.Clone();
			playersList.Add("*");

			if(lastVariety==""){
				lastVariety="*";
			}

			HighScoreDialog d = new HighScoreDialog(currentPlayer, this.lastVariety,playersList,sel,lastGameScore,lastGameMax);
			d.ShowDialog();			
			d.Dispose();
		}

		private void playerLabel_ParentChanged(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// The text is read before Dispose. Splitting on both \r and \n leaves empty entries, which
		/// are dropped. Spaces are removed inside names too, so " a b " becomes "ab".
		/// </summary>
		private void editPlayersItem_Click(object sender, EventArgs e)
		{
			PlayerListForm f = new PlayerListForm();

			//Display our player list
			StringBuilder s=new StringBuilder();
			foreach(string p in players){
				s.Append(p+"\r\n");
			}

			f.playerListBox.Text=s.ToString();

			f.ShowDialog();
			string players_text=f.playerListBox.Text;
			f.Dispose();

			if(!f.okayed)
				return;

			string[] newPlayers=players_text.Split('\r','\n');

			players.Clear();

			foreach(string p in newPlayers){
				string healthyP=p.Trim();
				healthyP=healthyP.Replace(" ","");

				if(healthyP.Length>0){
					players.Add(healthyP);
				}
			}

			//Keep at least one player
			if(players.Count==0)
				players.Add("Default");

			UpdatePlayersMenu();
			SavePrefs();
		}

		/// <summary>
		/// Rebuilds the player submenu from players and checks the current player. If that name is
		/// missing, it falls back to the first entry, which callers guarantee exists. Clear also
		/// removes the separator and Edit item, so those are added back at the end.
		/// </summary>
		private void UpdatePlayersMenu(){
			bool current_found=false;
			this.playersItem.MenuItems.Clear();

			foreach(string p in players) {
				MenuItem i=new MenuItem();
				i.Text=p;
				i.Click += new EventHandler(somePlayerItem_Click);
				
				if(p==currentPlayer){
					i.Checked=true;
					current_found=true;
				}

				this.playersItem.MenuItems.Add(i);
			}

			//If selected player not found, default to first in queue
			if(!current_found){
				MenuItem i=this.playersItem.MenuItems[0];
				i.Checked=true;
				this.currentPlayer=i.Text;
				playerLabel.Text="Player: "+currentPlayer;
			}

			this.playersItem.MenuItems.Add(this.separateItem);
			this.playersItem.MenuItems.Add(this.editPlayersItem);
		}

		/// <summary>
		/// Unchecks every submenu item, separator and Edit included, then checks the clicked one
		/// and saves the choice.
		/// </summary>
		private void somePlayerItem_Click(object o, EventArgs e){
			MenuItem i=((MenuItem)o);
			this.currentPlayer=i.Text;

			foreach(MenuItem p in this.playersItem.MenuItems){
				p.Checked=false;
			}

			playerLabel.Text="Player: "+currentPlayer;

			i.Checked=true;
			SavePrefs();
		}

		/// <summary>
		/// Writes the "USERS" marker, the count and one name per line, then the "SELECTEDUSER"
		/// marker and the current name; LoadPrefs reads this same layout.
		/// </summary>
		private void SavePrefs(){
			try{
				StreamWriter fOut=new StreamWriter(PREFSPATH);

				fOut.WriteLine("USERS");
				fOut.WriteLine(players.Count);
				foreach(string p in players){
					fOut.WriteLine(p);
				}

				fOut.WriteLine("SELECTEDUSER");
				fOut.WriteLine(currentPlayer);

				fOut.Close();
			}
			catch(Exception){
				MessageBox.Show("Storing prefs failed!","Wordle");
			}
		}

		/// <summary>
		/// Scans lines for the two markers and skips any other line. Any exception shows a message
		/// and keeps whatever players were read up to that point, and a missing file takes this
		/// path as well.
		/// </summary>
		private void LoadPrefs(){
			players=new ArrayList();

			//Read file, line by line
			try{
				StreamReader fIn=new StreamReader(PREFSPATH);
				string cfg=fIn.ReadToEnd();
				cfg=cfg.Replace("\r","");

				string[] lines=cfg.Split('\n');
				fIn.Close();


				for(int i=0; i<lines.Length; ){
					if(lines[i]=="USERS"){
						int count=int.Parse(lines[i+1]);
						for(int x=0; x<count; x++){
							players.Add(lines[(i+2)+x]);
						}
						i+=(2+count);
					}
					else if(lines[i]=="SELECTEDUSER"){
						this.currentPlayer=lines[i+1];
						i+=2;
					}
					else{
						i++;
					}
				}
			}
			catch(Exception){
				MessageBox.Show("Failed to load prefs","Wordle");
			}

			//Add a default if player file doesn't exist
			if(players.Count==0)
				players.Add("Default");

			UpdatePlayersMenu();
			//Default to first if no player specified
			if(currentPlayer==""){
				this.currentPlayer=(string)players[0];
				playersItem.MenuItems[0].Checked=true;
			}

			playerLabel.Text="Player: "+currentPlayer;
		}

		private void BoggleForm_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Times one full pass over the dictionary and reports the elapsed seconds and the word
		/// count.
		/// </summary>
		private void runTestItem_Click(object sender, EventArgs e)
		{
			// run a quick test
			DateTime startTime = DateTime.Now;
			DictionaryIterator.Setup(DICTIONARYPATH);
			DictionaryIterator di = new DictionaryIterator();
			byte[] word = new byte[128];
			int count = 0;

				while(di.Next(ref word, out _)) 
					count++;

			DateTime endTime = DateTime.Now;

			TimeSpan elapsed = endTime - startTime;

			MessageBox.Show(""+elapsed.TotalSeconds+" seconds "+count+" words");
		}




	}
}
