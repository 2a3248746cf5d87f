/*
 * Edits a multiline list of player names, one per line, in a fixed dialog. The public okayed flag
 * tells code reading playerListBox whether the user confirmed with the Okay button or menu item
 * (true) or pressed Cancel (false). The soft input panel is switched on when the form is built and
 * off when it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Wordle
{
	/// <summary>
	/// Summary description for PlayerListForm.
	/// </summary>
	public class PlayerListForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox playerListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okayButton;
		private System.Windows.Forms.Button cancelButton;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		/// <summary>
		/// Starts true, so closing the form any way other than Cancel counts as confirmed.
		/// </summary>
		public bool okayed = true;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem okayItem;

		public PlayerListForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			inputPanel.Enabled = true;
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
			this.playerListBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.okayButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.okayItem = new System.Windows.Forms.MenuItem();
			// 
			// playerListBox
			// 
			this.playerListBox.AcceptsReturn = true;
			this.playerListBox.Location = new System.Drawing.Point(8, 16);
			this.playerListBox.Multiline = true;
			this.playerListBox.Size = new System.Drawing.Size(224, 80);
			this.playerListBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Size = new System.Drawing.Size(232, 40);
			this.label1.Text = "Add user names that should appear in the Players list, one per line.";
			// 
			// okayButton
			// 
			this.okayButton.Location = new System.Drawing.Point(144, 144);
			this.okayButton.Text = "Okay";
			this.okayButton.Click += new System.EventHandler(this.okayButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(24, 144);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// inputPanel
			// 
			this.inputPanel.Enabled = true;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.okayItem);
			// 
			// okayItem
			// 
			this.okayItem.Text = "Okay";
			this.okayItem.Click += new System.EventHandler(this.okayItem_Click);
			// 
			// PlayerListForm
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okayButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.playerListBox);
			this.Menu = this.mainMenu;
			this.Text = "Wordle Players";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PlayerListForm_Closing);

		}
		#endregion

		private void okayButton_Click(object sender, System.EventArgs e)
		{
			okayed = true;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			okayed = false;
			this.Close();
		}

		private void okayItem_Click(object sender, System.EventArgs e)
		{
			okayed = true;
			this.Close();
		}

		private void PlayerListForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hides the on-screen keyboard so it does not stay up after the dialog is gone.
			inputPanel.Enabled = false;
		}
	}
}
