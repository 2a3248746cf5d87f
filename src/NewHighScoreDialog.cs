/*
 * Shows a small form that announces a new high score and offers a name box prefilled with
 * "Anonymous". nameBox is public, so code outside the form can read the entered name after the
 * form closes. The button only closes the form.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Wordle
{
	/// <summary>
	/// Summary description for NewHighScoreDialog.
	/// </summary>
	public class NewHighScoreDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox nameBox;
		private System.Windows.Forms.Button okayButton;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Enabled in InitializeComponent so the on-screen keyboard is available for typing the
		/// name.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		public NewHighScoreDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewHighScoreDialog));
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nameBox = new System.Windows.Forms.TextBox();
			this.okayButton = new System.Windows.Forms.Button();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(72, 8);
			this.label2.Size = new System.Drawing.Size(128, 48);
			this.label2.Text = "New High Score!";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Size = new System.Drawing.Size(112, 20);
			this.label3.Text = "Enter your name:";
			// 
			// nameBox
			// 
			this.nameBox.Location = new System.Drawing.Point(128, 80);
			this.nameBox.Size = new System.Drawing.Size(104, 22);
			this.nameBox.Text = "Anonymous";
			// 
			// okayButton
			// 
			this.okayButton.Location = new System.Drawing.Point(160, 112);
			this.okayButton.Text = "Hurrah!";
			this.okayButton.Click += new System.EventHandler(this.okayButton_Click);
			// 
			// inputPanel
			// 
			this.inputPanel.Enabled = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(24, 16);
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			// 
			// NewHighScoreDialog
			// 
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.okayButton);
			this.Controls.Add(this.nameBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Text = "New High Score!";

		}
		#endregion

		private void okayButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
