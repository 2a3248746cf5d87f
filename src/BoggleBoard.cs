using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Wordle
{
	/// <summary>
	/// The grid of letter tiles, letters[x, y] at column x and row y. A word is traced by pressing
	/// on a tile and moving onto touching tiles; releasing raises WordTraced with their texts.
	/// </summary>
	public class BoggleBoard : Control
	{
		public delegate void WordTracedEvent(string word);
		public event WordTracedEvent WordTraced;

		public static Brush tileBrush = new SolidBrush(Color.White);
		public static Brush tracedBrush = new SolidBrush(Color.Orange);
		public static Brush blackBrush = new SolidBrush(Color.Black);
		public static Brush greyBrush = new SolidBrush(Color.DimGray);
		public static Pen blackPen = new Pen(Color.Black);

		protected BoggleRound round;
		protected ArrayList traced = new ArrayList(); // the traced tiles, as Points, in order
		protected bool paused = false;
		protected Brush flashBrush = null;
		protected Timer flashTimer = new Timer();

		public BoggleBoard(BoggleRound round)
		{
			this.round = round;
			flashTimer.Interval = 300;
			flashTimer.Tick += new EventHandler(flashTimer_Tick);
		}

		public void SetRound(BoggleRound round)
		{
			this.round = round;
			traced.Clear();
			Invalidate();
		}

		/// <summary>
		/// A paused board hides the letters and ignores tracing.
		/// </summary>
		public bool Paused
		{
			get
			{
				return paused;
			}
			set
			{
				paused = value;
				traced.Clear();
				Invalidate();
			}
		}

		/// <summary>
		/// Fills the tiles with the colour until the flash timer ticks.
		/// </summary>
		public void Flash(Color c)
		{
			flashBrush = new SolidBrush(c);
			flashTimer.Enabled = false;
			flashTimer.Enabled = true;
			Invalidate();
		}

		private void flashTimer_Tick(object sender, EventArgs e)
		{
			flashTimer.Enabled = false;
			flashBrush = null;
			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int tileWidth = Width / round.width, tileHeight = Height / round.height;
			Font font = new Font("Tahoma", tileHeight / 3, FontStyle.Bold);
			StringFormat centre = new StringFormat();
			centre.Alignment = StringAlignment.Center;
			centre.LineAlignment = StringAlignment.Center;

			e.Graphics.FillRectangle(greyBrush, 0, 0, Width, Height);
			for (int y = 0; y < round.height; y++)
			{
				for (int x = 0; x < round.width; x++)
				{
					Rectangle tile = new Rectangle(x * tileWidth + 2, y * tileHeight + 2, tileWidth - 4, tileHeight - 4);
					Brush b = flashBrush != null ? flashBrush : traced.Contains(new Point(x, y)) ? tracedBrush : tileBrush;
					e.Graphics.FillRectangle(b, tile);
					e.Graphics.DrawRectangle(blackPen, tile);
					if (!paused)
						e.Graphics.DrawString(round.letters[x, y], font, blackBrush, tile, centre);
				}
			}
		}

		/// <summary>
		/// The tile under (px, py), or (-1, -1) when the point lies outside the tiles or within
		/// margin pixels of a tile's edge.
		/// </summary>
		protected Point TileAt(int px, int py, int margin)
		{
			int tileWidth = Width / round.width, tileHeight = Height / round.height;
			int x = px / tileWidth, y = py / tileHeight;
			if (px < 0 || py < 0 || x >= round.width || y >= round.height
				|| px % tileWidth < margin || px % tileWidth >= tileWidth - margin
				|| py % tileHeight < margin || py % tileHeight >= tileHeight - margin)
				return new Point(-1, -1);
			return new Point(x, y);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			traced.Clear();
			Point tile = TileAt(e.X, e.Y, 0);
			if (!paused && tile.X >= 0)
				traced.Add(tile);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (traced.Count == 0)
				return;

			// Only the middle of a tile counts, so a diagonal stroke does not pick up the tiles
			// it brushes past.
			Point tile = TileAt(e.X, e.Y, Width / round.width / 4);
			Point last = (Point)traced[traced.Count - 1];
			if (tile.X >= 0 && !traced.Contains(tile) && Math.Abs(tile.X - last.X) <= 1 && Math.Abs(tile.Y - last.Y) <= 1)
			{
				traced.Add(tile);
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (traced.Count == 0)
				return;

			string word = "";
			foreach (Point tile in traced)
				word += round.letters[tile.X, tile.Y];
			traced.Clear();
			Invalidate();

			if (WordTraced != null)
				WordTraced(word);
		}
	}
}
