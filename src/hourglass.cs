/*
 * Shows a value as a red fill rising from the bottom of a bordered box in proportion to
 * Value/Maximum, with the rest white. Setting either property repaints the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Wordle
{
	public class HourGlass : Control //: System.Windows.Forms.UserControl
	{

        public static Brush whiteBrush = new SolidBrush(Color.White);
        public static Brush redBrush = new SolidBrush(Color.Red);
        public static Pen blackPen = new Pen(Color.Black);

		protected int MaxValue, CurValue;

		public HourGlass()
		{
		}

        protected override void OnPaintBackground(PaintEventArgs e)
        {
           
        }

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) 
		{
            // With Maximum 0 nothing is painted, not even the border.
            if (MaxValue == 0) return;

            // With Height 100, Value 30 and Maximum 120, the top 100 - 3000/120 = 75 pixels are
            // white and 100 - 2 - 75 = 23 are red. Clamping keeps the split inside the border when
            // Value is negative or above Maximum.
            int whiteHeight = Height - Height * CurValue / MaxValue;
            if (whiteHeight > Height - 2) whiteHeight = Height - 2;
            if (whiteHeight < 0) whiteHeight = 0;


			e.Graphics.FillRectangle(whiteBrush, 1,1, Width-2, whiteHeight);
            e.Graphics.FillRectangle(redBrush, 1, whiteHeight+1,
                                     Width - 2, Height - 2 - whiteHeight);
                                     
			e.Graphics.DrawRectangle(blackPen, 0,0,Width-1,Height-1);
			
			
		}

        public int Maximum
        {
            get
            {
                return MaxValue;
            }
            set
            {
                MaxValue = value;
                Invalidate();
            }
        }

        public int Value
        {
            get
            {
                return CurValue;
            }
            set
            {
                CurValue = value;
                Invalidate();
            }
        }
	}

}
