/*
 * Draws a bar chart in which each named column holds an array of values drawn as overlapping bars
 * from a shared baseline. Bar heights scale linearly between LowValue and HighValue. Column names
 * sit in a bottom strip TextHeight pixels tall, and grey grid lines are labelled with their values
 * at the right edge.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Wordle
{
	public class Histogram : System.Windows.Forms.Control // originally was user control
	{
        public static Brush whiteBrush = new SolidBrush(Color.White);

        /// <summary>
        /// There is one brush per value index, so a column's array may hold at most three values.
        /// </summary>
        public static Brush[] columnBrush = new Brush[] {new SolidBrush(Color.Red), 
                                    new SolidBrush(Color.Yellow), new SolidBrush(Color.Blue)};
		public static Brush redBrush = new SolidBrush(Color.Red);
		public static Brush blackBrush = new SolidBrush(Color.Black);
		public static Brush greyBrush = new SolidBrush(Color.Gray);
        public static Pen blackPen = new Pen(Color.Black);
        public static Pen greyPen = new Pen(Color.Gray);

        ArrayList columnNames = new ArrayList(), columnValues = new ArrayList();
        /// <summary>
        /// These are the values mapped to the bottom and to the top of the plot area above the text
        /// strip.
        /// </summary>
        public double LowValue = 0, HighValue = 999;
		public int TextHeight = 20;
		public int VerticalDivisions = 3;
        public int DecimalPlaces = 0;

		public Histogram()
		{
		}


		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}

        public void Clear()
        {
            columnNames.Clear();
            columnValues.Clear();
        }

        // add a column to the graph
        public void Add(string name, double[] v)
        {
            columnNames.Add(name);
            columnValues.Add(v);
        }


        public void AutoScale(bool updatemin, bool updatemax)
        {
            double low = double.MaxValue, high = double.MinValue;
            // Takes the first element of each array as its low and the last as its high, which
            // assumes ascending arrays. With no columns, low stays double.MaxValue and high stays
            // double.MinValue.
            foreach (double[] arr in columnValues)
            {
                low = Math.Min(low, arr[0]);
                high = Math.Max(high, arr[arr.Length - 1]);
            }

            if (updatemin) LowValue = low;
            if (updatemax) HighValue = high;

        }

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) 
		{
            // Paint the background
            e.Graphics.FillRectangle(whiteBrush, 0,0, this.Width, this.Height);

            int columnCount = columnNames.Count;
            // One slot's width is left spare, and each bar fills 80% of its slot, centred. With
            // Width 200 and 3 columns, slotWidth is 50, barWidth 40 and margin 5.
            int slotWidth = this.Width / (columnCount + 1);
            int barWidth = slotWidth * 8 / 10;
            int margin = (slotWidth - barWidth) / 2;


            int maxTextLength = 0; // the maximum number of characters in a category name
            foreach (string s in columnNames)
            {
                maxTextLength = Math.Max(maxTextLength, s.Length);
            }
            
                 
			// An empty name, or no columns at all, counts as one character.
			int stringh = Math.Min(TextHeight * 2 / 3, slotWidth / Math.Max(1, maxTextLength) * 2 / 3); // the amount of vertical show given to the header text
            // Worked size: TextHeight 20 allows 13; with slotWidth 50 and a longest name of 5
            // characters, 50/5*2/3 = 6, so the font size is 6.
            Font font = new Font(FontFamily.GenericSansSerif, stringh, FontStyle.Regular);

            // write the name for each column
            for (int i = 0; i < columnNames.Count; i++)
            {
                string name = (string)columnNames[i];
                double[] vals = (double[])columnValues[i];

                SizeF z = e.Graphics.MeasureString(name, font);
                e.Graphics.DrawString(name, font, blackBrush, slotWidth * i + margin + slotWidth/2 - z.Width/2F, Height - TextHeight/2 - z.Height/2F);

                
                // The highest index is drawn first, so lower-index values are painted on top of
                // it.
                for (int j = vals.Length -1; j >= 0; j--)
                {

                    double v = vals[j];
                    // Equal LowValue and HighValue draw no bar.
                    int height = HighValue == LowValue ? 0 : (int)((Height - TextHeight) * (v - LowValue) / (HighValue - LowValue));
                    // Bars rise from the top of the text strip. With a plot height of 80, a range
                    // of 0 to 100 and a value of 25, the bar is 80*25/100 = 20 pixels high.
                    e.Graphics.FillRectangle(columnBrush[j],
                        slotWidth * i + margin, Height - TextHeight - height, barWidth, height);
                                
                }
            }
            
            // add lines and values for the vertical numbers
            int vert = (Height - TextHeight) / VerticalDivisions;
            for (int i = 0; i <= VerticalDivisions; ++i)
            {
                e.Graphics.DrawLine(greyPen, 0, vert*i, Width - 1, vert*i);
                
                double ct = LowValue + (HighValue-LowValue) * (VerticalDivisions-i) / VerticalDivisions;
                string cts = "" + Math.Round(ct, DecimalPlaces);
                SizeF z = e.Graphics.MeasureString(cts, font);
                e.Graphics.DrawString(cts, font, greyBrush, Width - z.Width - 1, vert*i);
            }

            // add border
            e.Graphics.DrawRectangle(blackPen, 0, 0, Width - 1, Height - 1);
            font.Dispose();
		}

	}

}
