/*
 * A user control with two clickable labels. One label passes a fixed web address to
 * FormMain.OpenBrowser and the other passes a fixed mail address. The other fields are controls,
 * plus a components container that is released on disposal.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for GoodBye.
	/// </summary>
	public partial class GoodBye : UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label mailToLabel;
		private System.Windows.Forms.Label gotoSiteLabel;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.PictureBox logoImage;
		private System.Windows.Forms.Label welcomeLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public GoodBye() => InitializeComponent();
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components starts as null and is only released when it was set; base.Dispose runs in
			// every case.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		private void gotoSiteLabel_Click(object sender, System.EventArgs e)
        {
          // Both label handlers go through FormMain.OpenBrowser, so how external targets open is
          // decided there.
          FormMain.OpenBrowser("http://www.vendor.example");
        }
		private void mailToLabel_Click(object sender, System.EventArgs e)
        {
          FormMain.OpenBrowser("mailto:support@vendor.example");
        }
	}
}
