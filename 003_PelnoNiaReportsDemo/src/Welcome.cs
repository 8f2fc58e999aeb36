/*
 * A welcome page whose up-down box sets the font size of a text control the host can replace, and
 * whose two labels open a web page and a mail link through FormMain.OpenBrowser.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Description for Welcome.
	/// </summary>
	public partial class Welcome : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.NumericUpDown numericUpDown;
		private System.Windows.Forms.Control commentControl;
		private System.Windows.Forms.Label welcomeLabel;
		private System.Windows.Forms.PictureBox logoImage;
		private System.Windows.Forms.Label fontSizeLabel;
		private System.Windows.Forms.Label gotoSiteLabel;
		private System.Windows.Forms.Label mailToLabel;
		private System.Windows.Forms.Label infoLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Welcome()
		{
			// Required designer support

			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// The new font takes its name from this control's Font, not from commentControl's, and
			// its size from the up-down value converted from decimal to float.
			commentControl.Font = new Font(Font.Name, Convert.ToSingle(numericUpDown.Value));
		}

		private void Welcome_Load(object sender, System.EventArgs e)
		{
			// Starts the up-down at the text's current size; a size outside the up-down's range
			// makes setting Value throw.
			numericUpDown.Value = Convert.ToDecimal(commentControl.Font.Size);		
		}

		private void gotoSiteLabel_Click(object sender, System.EventArgs e)
		{
			// The web address goes through the host's shared helper rather than being opened here.
			FormMain.OpenBrowser("http://www.vendor.example");
		}

		private void mailToLabel_Click(object sender, System.EventArgs e)
		{
			// A mailto address goes through the same helper, so whatever mail handler the system
			// has opens it.
			FormMain.OpenBrowser("mailto:support@vendor.example");
		}

		/// <summary>
		/// The setter only replaces the field, so later font changes apply to the new control; the
		/// old one is not removed from the page.
		/// </summary>
		public System.Windows.Forms.Control CommentControl
		{
			get{return commentControl;}  
			set{commentControl = value;}
		}
	}
}
