/*
 * Shows two tabs. One holds a top-ten table per game variety, read from a high-score file with
 * five lines per entry. The other holds a scatter plot of past games, read from a history file
 * with space-separated fields. Static methods let game code append results (SaveHighScore,
 * ReportGameScore) and test a score (IsHighScore) without opening the dialog. Before using the
 * table, IsHighScore and UpdateHighScores reload the whole high-score file into the shared static
 * highScores table. The plot is drawn into the bmap bitmap shown by historyPicture, one colour per
 * added user and variety filter, with the last game circled in red.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Wordle
{
    public class HighScoreDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Keys are variety + "$$" + score and values are {name, date, word}. Two entries with the
        /// same variety and score therefore share one key, and the later one in the file replaces
        /// the earlier.
        /// </summary>
        public static Hashtable highScores = null;
        public ArrayList scoreHistory = null;

        public const string HISTORYPATH = "wordle_history.txt";
        public const string HISCOREPATH = "wordle_hiscores.txt";

        Pen blackPen = new Pen(Color.Black), redPen = new Pen(Color.Red), bluePen = new Pen(Color.Blue), yellowPen = new Pen(Color.Yellow);
        Brush whiteBrush = new SolidBrush(Color.White);
        /// <summary>
        /// Plot colours are handed out in turn; colorCount is the index of the next one and wraps
        /// to 0 after the sixth.
        /// </summary>
        Color[] colors = new Color[] { Color.Blue, Color.Red, Color.Orange, Color.DarkGreen, Color.Aqua, Color.Black};
        int colorCount = 0;

        public Label[] poss;
        public Label[] who;
        public Label[] date;
        public Label[] score;
        private TabControl tabControl;
        private TabPage highScoresPage;
        private TabPage historyPage;
        private PictureBox pictureBox1;
        private Label titleLabel;
        private ComboBox highScoreVarietyBox;
        private PictureBox historyPicture;
        private Label label1;
        /// <summary>
        /// These hold the score and possible points of the game just played; a negative lastGameMax
        /// skips the red marker.
        /// </summary>
        int lastGameScore;
        int lastGameMax;
        private ComboBox userBox;
        private ComboBox variantBox;
        private Bitmap bmap;
        private Button addButton;
        private Button clearButton;

        public HighScoreDialog(string player, string variety, ArrayList players, ArrayList varieties, int lastGameScore, int lastGameMax)
        {
            this.lastGameScore = lastGameScore;
            this.lastGameMax = lastGameMax;

            // This must run before CreateHighScoreLabels, which adds labels to highScoresPage.
            // Setting SelectedIndex next raises SelectedIndexChanged, whose handler writes into
            // those labels, so they must exist first.
            InitializeComponent();

            CreateHighScoreLabels();
            highScoreVarietyBox.SelectedIndex = 0;

			#region Add the history graph
			
			// The bitmap has to exist before AddScoreHistory below draws into it.
			bmap = new Bitmap(historyPicture.Width, historyPicture.Height);
			
			Graphics graphicsTarget = Graphics.FromImage(bmap);
			graphicsTarget.FillRectangle(whiteBrush, 0,0, historyPicture.Width, historyPicture.Height);
			graphicsTarget.DrawRectangle(blackPen, 0,0,bmap.Width-1,bmap.Height-1);
			graphicsTarget.Dispose();
			historyPicture.Image = bmap;

            #endregion

            foreach (string s in players)
            {
                userBox.Items.Add(s);
            }

            userBox.SelectedIndex = userBox.Items.IndexOf(player);

            foreach (string v in varieties)
            {
                variantBox.Items.Add(v);
            }

            variantBox.SelectedIndex = variantBox.Items.IndexOf(variety);

            // The history file stores three-letter variety codes, so the display name is
            // translated first; an unrecognised name becomes "UNK".
            AddScoreHistory(player, BoggleRound.TranslateVariantName(variety));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HighScoreDialog));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.historyPage = new System.Windows.Forms.TabPage();
            this.clearButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.variantBox = new System.Windows.Forms.ComboBox();
            this.userBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.historyPicture = new System.Windows.Forms.PictureBox();
            this.highScoresPage = new System.Windows.Forms.TabPage();
            this.highScoreVarietyBox = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.historyPage);
            this.tabControl.Controls.Add(this.highScoresPage);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(250, 296);
            // 
            // historyPage
            // 
            this.historyPage.Controls.Add(this.clearButton);
            this.historyPage.Controls.Add(this.addButton);
            this.historyPage.Controls.Add(this.variantBox);
            this.historyPage.Controls.Add(this.userBox);
            this.historyPage.Controls.Add(this.label1);
            this.historyPage.Controls.Add(this.historyPicture);
            this.historyPage.Location = new System.Drawing.Point(4, 4);
            this.historyPage.Size = new System.Drawing.Size(242, 270);
            this.historyPage.Text = "Score History";
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(189, 200);
            this.clearButton.Size = new System.Drawing.Size(48, 20);
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(192, 176);
            this.addButton.Size = new System.Drawing.Size(40, 20);
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // variantBox
            // 
            this.variantBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.variantBox.Location = new System.Drawing.Point(104, 176);
            this.variantBox.Size = new System.Drawing.Size(80, 21);
            // 
            // userBox
            // 
            this.userBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.userBox.Location = new System.Drawing.Point(8, 176);
            this.userBox.Size = new System.Drawing.Size(88, 21);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 200);
            this.label1.Size = new System.Drawing.Size(176, 64);
            this.label1.Text = "The X axis is the possible number of points, and the Y axis is the number of poin" +
                "ts scored. Different varieties are plotted in different colors.";
            // 
            // historyPicture
            // 
            this.historyPicture.Location = new System.Drawing.Point(8, 16);
            this.historyPicture.Size = new System.Drawing.Size(224, 144);
            // 
            // highScoresPage
            // 
            this.highScoresPage.Controls.Add(this.highScoreVarietyBox);
            this.highScoresPage.Controls.Add(this.pictureBox1);
            this.highScoresPage.Controls.Add(this.titleLabel);
            this.highScoresPage.Location = new System.Drawing.Point(4, 4);
            this.highScoresPage.Size = new System.Drawing.Size(242, 270);
            this.highScoresPage.Text = "High Scores";
            // 
            // highScoreVarietyBox
            // 
            this.highScoreVarietyBox.DisplayMember = "0";
            this.highScoreVarietyBox.Items.Add("Classic (4x4)");
            this.highScoreVarietyBox.Items.Add("Classic (5x5)");
            this.highScoreVarietyBox.Items.Add("Wordle");
            this.highScoreVarietyBox.Items.Add("PowerGrid");
            this.highScoreVarietyBox.Location = new System.Drawing.Point(149, 16);
            this.highScoreVarietyBox.Size = new System.Drawing.Size(88, 22);
            this.highScoreVarietyBox.SelectedIndexChanged += new System.EventHandler(this.highScoreVarietyBox_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 8);
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(48, 16);
            this.titleLabel.Size = new System.Drawing.Size(96, 20);
            this.titleLabel.Text = "High Scores";
            // 
            // HighScoreDialog
            // 
            this.ClientSize = new System.Drawing.Size(250, 296);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Text = "High Scores";

        }
        #endregion

        private void highScoreVarietyBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateHighScores((string)highScoreVarietyBox.Items[highScoreVarietyBox.SelectedIndex]);
        }

        protected static void LoadHighScores()
        {
            // Each call replaces the whole table, so callers see the file's current contents; with
            // no file the table stays empty.
            highScores = new Hashtable();
            if (!File.Exists(HISCOREPATH)) return; // no high score saved yet

            StreamReader file = null;
            try
            {
                file = new StreamReader(HISCOREPATH);
                // Each entry is five lines: variety, score, name, date, word. The variety line
                // read here doubles as the end-of-file test before each entry.
                string line = file.ReadLine();
                while (line != null)
                {
                    int score = int.Parse(file.ReadLine());
                    string name = file.ReadLine();
                    string date = file.ReadLine();
                    string word = file.ReadLine();

                    highScores[line + "$$" + score] = new string[] { name, date, word };

                    line = file.ReadLine();
                }
                file.Close();
            } catch (Exception) 
            {
                // After a read or parse error, the entries stored so far stay in highScores.
                if (file != null) file.Close();
                MessageBox.Show("Error loading high scores. Corrupted?");
            }
        }

        protected void UpdateHighScores(string variety) 
        {
            LoadHighScores();
            ArrayList best = BestScores(variety);
            // Rows past the number of stored scores are blanked, and the stored word (entry[2]) is
            // not shown. With three scores, for example, rows 1 to 3 get ranks "1" to "3" and rows
            // 4 to 10 are empty.
            for (int i = 0; i < poss.Length; i++)
            {
                bool listed = i < best.Count;
                string[] entry = listed ? (string[])highScores[variety + "$$" + best[i]] : new string[] { "", "", "" };
                poss[i].Text = listed ? "" + (i + 1) : "";
                who[i].Text = entry[0];
                date[i].Text = entry[1];
                score[i].Text = listed ? "" + best[i] : "";
            }
        }

        /// <summary>
        /// Ten rows of rank, name, date and score below the variety box.
        /// </summary>
        private void CreateHighScoreLabels()
        {
            poss = new Label[10];
            who = new Label[10];
            date = new Label[10];
            score = new Label[10];
            for (int i = 0; i < poss.Length; i++)
            {
                poss[i] = AddHighScoreLabel(8, i, 20);
                who[i] = AddHighScoreLabel(28, i, 84);
                date[i] = AddHighScoreLabel(112, i, 76);
                score[i] = AddHighScoreLabel(188, i, 46);
            }
        }

        private Label AddHighScoreLabel(int x, int row, int width)
        {
            Label l = new Label();
            l.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            // Rows start 48 pixels down, below the title and variety box, and are 20 pixels apart,
            // so the tenth row sits at y = 48 + 20 * 9 = 228.
            l.Bounds = new Rectangle(x, 48 + 20 * row, width, 20);
            highScoresPage.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// The scores of the variety's best ten entries in highScores, best first.
        /// </summary>
        protected static ArrayList BestScores(string variety)
        {
            ArrayList best = new ArrayList();
            foreach (string key in highScores.Keys)
            {
                // The part after the last "$$" is the score, so a variety name that itself
                // contains "$$" still splits correctly.
                int split = key.LastIndexOf("$$");
                if (key.Substring(0, split) == variety)
                    best.Add(int.Parse(key.Substring(split + 2)));
            }
            // Sort then Reverse gives descending order; for example 12, 40, 7 becomes 40, 12, 7
            // before the list is cut to ten.
            best.Sort();
            best.Reverse();
            if (best.Count > 10) best.RemoveRange(10, best.Count - 10);
            return best;
        }

        /// <summary>
        /// A score above zero is a high score when it would enter its variety's best ten.
        /// </summary>
        public static bool IsHighScore(string variety, int score)
        {
            LoadHighScores();
            ArrayList best = BestScores(variety);
            // With fewer than ten stored scores, any positive score qualifies; otherwise it must
            // beat the tenth. If the tenth best is 40, then 41 qualifies and 40 does not.
            return score > 0 && (best.Count < 10 || score > (int)best[best.Count - 1]);
        }

        /// <summary>
        /// Appends an entry in the layout LoadHighScores reads.
        /// </summary>
        public static void SaveHighScore(string variety, int score, string name, string word)
        {
            try
            {
                StreamWriter file = File.AppendText(HISCOREPATH);
                file.WriteLine(variety);
                file.WriteLine(score);
                file.WriteLine(name);
                // The date is written as text in the local short date format and shown as-is in
                // the table.
                file.WriteLine(DateTime.Now.ToShortDateString());
                file.WriteLine(word);
                file.Close();
            } catch {
                MessageBox.Show("Error writing high scores!");
            }
        }
        public static bool ReportGameScore(string user, string varietycode, int score, int possible)
        {
            try
            {
                StreamWriter history = File.AppendText(HISTORYPATH);
                // Each game is one line holding code, score, possible points and user, separated
                // by single spaces, the layout AddScoreHistory splits back into fields.
                history.WriteLine("" + varietycode + " " + score + " " + possible + " " + user);
                history.Close();
            } catch {
                MessageBox.Show("Error writing history!");
            }
            // Returns false whether or not the write succeeded.
            return false;
        }
        public void AddScoreHistory(string userfilter, string variantfilter)
        {
            // Takes the next colour in turn, then wraps the index once it passes the last of the
            // six.
            AddScoreHistory(userfilter, variantfilter, colors[colorCount++]);
            if (colorCount >= colors.Length) colorCount = 0;
        }
        public void AddScoreHistory(string userfilter, string variantfilter, Color c)
        {
            Graphics graphicsTarget = Graphics.FromImage(bmap);

            StreamReader file = null;
            try
            {
                file = new StreamReader(HISTORYPATH);
                if (file == null) return;


                // The x axis spans 0 to 500 possible points and the y axis 0 to 100 scored points;
                // larger values are pinned to the edge.
                int scoreMax = 100, possibleMax = 500;

                string line;
                char[] delim = new char[] { ' ' };
                while ((line = file.ReadLine()) != null)
                {
                    string[] vals = line.Split(delim);
                    // Both numbers are parsed before the filters are checked. Any line that fails
                    // to parse, even one for another user, ends the pass in the catch block.
                    int score = int.Parse(vals[1]);
                    int possible = int.Parse(vals[2]);

                    // "*" matches every user or variety.
                    if (userfilter != "*" && userfilter != vals[3]) continue;
                    if (variantfilter != "*" && variantfilter != vals[0]) continue;


                    // Values are scaled, then clamped to [1, size-1] so the mark stays inside the
                    // border. On the 224x144 bitmap, possible 250 and score 50 give x =
                    // 224*250/500 = 112 and y = 144 - 144*50/100 = 72.
                    int x = Math.Min(bmap.Width - 1, bmap.Width * possible / possibleMax);
                    int y = Math.Min(bmap.Height - 1, bmap.Height - bmap.Height * score / scoreMax);

                    x = Math.Max(1,x);
                    y = Math.Max(1,y);

                    Pen p = new Pen(c);

                    // The two thin rectangles cross to form a small plus sign at (x, y).
                    graphicsTarget.DrawRectangle(p, x-1, y, 3, 1);
                    graphicsTarget.DrawRectangle(p, x, y-1, 1, 3);
                    p.Dispose();
                }
                file.Close();

                // mark most recent game
                if (lastGameMax >= 0)
                {
                    int x = Math.Min(bmap.Width - 1, bmap.Width * lastGameMax / possibleMax);
                    int y = Math.Min(bmap.Height - 1, bmap.Height - bmap.Height * lastGameScore / scoreMax);

                    x = Math.Max(1, x);
                    y = Math.Max(1, y);

                    // A red circle of diameter 7 marks the last game, drawn over the plotted
                    // points.
                    graphicsTarget.DrawEllipse(redPen, x - 3, y - 3, 7, 7);
                }

                // make sure we don't lose the rectangle;
                graphicsTarget.DrawRectangle(blackPen, 0, 0, bmap.Width - 1, bmap.Height - 1);
                graphicsTarget.Dispose();
                historyPicture.Invalidate();
            } catch (Exception) {
                if (file != null) file.Close();
                graphicsTarget.Dispose();
                MessageBox.Show("Couldn't open history file", "Wordle");
            }

            
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            string variant = BoggleRound.TranslateVariantName(variantBox.Text);

            // Each Add overlays another user and variety in the next colour without erasing
            // earlier points.
            AddScoreHistory(userBox.Text, variant, colors[colorCount++]);
            if (colorCount >= colors.Length) colorCount = 0;

        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // clear history
            Graphics graphicsTarget = Graphics.FromImage(bmap);
            // Repaints the bitmap white with its border and restarts the colour cycle, so the next
            // Add uses blue.
            graphicsTarget.FillRectangle(whiteBrush, 0, 0, bmap.Width, bmap.Height);
            graphicsTarget.DrawRectangle(blackPen, 0, 0, bmap.Width - 1, bmap.Height - 1);
            graphicsTarget.Dispose();
            historyPicture.Invalidate();
            colorCount = 0;
        }
    }
}
