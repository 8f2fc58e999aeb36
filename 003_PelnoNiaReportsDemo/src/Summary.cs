/*
 * A user control showing a picture and labels, where two clickable labels pass a web address and a
 * mail link to FormMain.OpenBrowser.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for Summary.
	/// </summary>
	public partial class Summary : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.Label Label;
		private System.Windows.Forms.Label mailToLabel;
		private System.Windows.Forms.Label gotoSiteLabel;
		private System.ComponentModel.Container components = null;

		public Summary()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Opens the vendor's web site through FormMain.OpenBrowser.
		/// </summary>
		private void gotoSiteLabel_Click(object sender, System.EventArgs e)
		{
			FormMain.OpenBrowser("http://www.reportvendor.example");
		}

		/// <summary>
		/// Hands a mailto link to the same helper so the system opens a new support mail.
		/// </summary>
		private void mailToLabel_Click(object sender, System.EventArgs e)
		{
			FormMain.OpenBrowser("mailto:support@reportvendor.example");
		}

	}		
}
