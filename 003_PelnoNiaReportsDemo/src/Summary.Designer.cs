namespace PelnoNia.Reports.Demo
{
	public partial class Summary
	{
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.Label = new System.Windows.Forms.Label();
			this.gotoSiteLabel = new System.Windows.Forms.Label();
			this.mailToLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox);
			this.panel1.Controls.Add(this.Label);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 72);
			this.panel1.TabIndex = 0;
			// 
			// pictureBox
			// 
			this.pictureBox.Location = new System.Drawing.Point(8, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(56, 56);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// Label
			// 
			this.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.Label.Location = new System.Drawing.Point(72, 8);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(400, 56);
			this.Label.TabIndex = 1;
			this.Label.Text = "Summary";
			this.Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gotoSiteLabel
			// 
			this.gotoSiteLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gotoSiteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
			this.gotoSiteLabel.ForeColor = System.Drawing.Color.Blue;
			this.gotoSiteLabel.Location = new System.Drawing.Point(8, 88);
			this.gotoSiteLabel.Name = "gotoSiteLabel";
			this.gotoSiteLabel.Size = new System.Drawing.Size(208, 16);
			this.gotoSiteLabel.TabIndex = 1;
			this.gotoSiteLabel.Text = "www.reportvendor.example";
			this.gotoSiteLabel.Click += new System.EventHandler(this.gotoSiteLabel_Click);
			// 
			// mailToLabel
			// 
			this.mailToLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.mailToLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
			this.mailToLabel.ForeColor = System.Drawing.Color.Blue;
			this.mailToLabel.Location = new System.Drawing.Point(8, 108);
			this.mailToLabel.Name = "mailToLabel";
			this.mailToLabel.Size = new System.Drawing.Size(208, 16);
			this.mailToLabel.TabIndex = 2;
			this.mailToLabel.Text = "support@reportvendor.example";
			this.mailToLabel.Click += new System.EventHandler(this.mailToLabel_Click);
			// 
			// Summary
			// 
			this.Controls.Add(this.mailToLabel);
			this.Controls.Add(this.gotoSiteLabel);
			this.Controls.Add(this.panel1);
			this.Name = "Summary";
			this.Size = new System.Drawing.Size(480, 144);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
