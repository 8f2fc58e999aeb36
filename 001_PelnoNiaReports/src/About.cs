/*
 * Shows a dialog whose version and edition labels are filled in by the caller through two
 * write-only properties, closes on its OK button, and passes each of its two link targets to the
 * operating-system shell to open. The controls come from InitializeComponent, which the
 * constructor calls first so that the labels exist before either property is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace PelnoNia.Reports
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public partial class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label editionLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			InitializeComponent();
		}

		public string Version
		{
			set
			{
				versionLabel.Text = "Version " +value;
			}
		}
		public string Edition
		{
			set
			{
				editionLabel.Text = value + " edition";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
      {
        if(components != null)
          components.Dispose();
      }
			base.Dispose( disposing );
		}

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// With UseShellExecute the shell opens the string with its registered handler, a web browser
    /// for a web address or the mail program for a mailto target; disposing the Process releases
    /// only its handle, and the opened program keeps running.
    /// </summary>
    private void OpenBrowser(string strURL)
    {
      using (Process process = new Process())
      {
        process.StartInfo.FileName = strURL;
        process.StartInfo.UseShellExecute = true;
        process.StartInfo.RedirectStandardOutput = false;
        process.Start();
      }
    }
    
    private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      OpenBrowser("http://www.vendor.example");
    }

    private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      OpenBrowser("mailto:support@vendor.example");
    }
   }
}
