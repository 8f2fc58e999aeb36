namespace PelnoNia.Reports.Demo
{
	public partial class Welcome
	{
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.logoImage = new System.Windows.Forms.PictureBox();
			this.welcomeLabel = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.fontSizeLabel = new System.Windows.Forms.Label();
			this.numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.gotoSiteLabel = new System.Windows.Forms.Label();
			this.mailToLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.logoImage);
			this.panel1.Controls.Add(this.welcomeLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 72);
			this.panel1.TabIndex = 0;
			// 
			// logoImage
			// 
			this.logoImage.Location = new System.Drawing.Point(8, 8);
			this.logoImage.Name = "logoImage";
			this.logoImage.Size = new System.Drawing.Size(56, 56);
			this.logoImage.TabIndex = 0;
			this.logoImage.TabStop = false;
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.welcomeLabel.Location = new System.Drawing.Point(72, 8);
			this.welcomeLabel.Name = "welcomeLabel";
			this.welcomeLabel.Size = new System.Drawing.Size(400, 56);
			this.welcomeLabel.TabIndex = 1;
			this.welcomeLabel.Text = "Welcome to the XL Report.NET Demo";
			this.welcomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(8, 80);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(464, 56);
			this.infoLabel.TabIndex = 1;
			this.infoLabel.Text = "Choose a demo in the Standard or Professional list. Report builds the demo\'s rep" +
				"ort from its template and data, Template opens the template. The description of" +
				" the selected demo is shown below.";
			// 
			// fontSizeLabel
			// 
			this.fontSizeLabel.Location = new System.Drawing.Point(8, 144);
			this.fontSizeLabel.Name = "fontSizeLabel";
			this.fontSizeLabel.Size = new System.Drawing.Size(152, 20);
			this.fontSizeLabel.TabIndex = 2;
			this.fontSizeLabel.Text = "Description font size:";
			this.fontSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new System.Drawing.Point(160, 144);
			this.numericUpDown.Maximum = new System.Decimal(new int[] {
																		  24,
																		  0,
																		  0,
																		  0});
			this.numericUpDown.Minimum = new System.Decimal(new int[] {
																		  6,
																		  0,
																		  0,
																		  0});
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new System.Drawing.Size(56, 20);
			this.numericUpDown.TabIndex = 3;
			this.numericUpDown.Value = new System.Decimal(new int[] {
																		8,
																		0,
																		0,
																		0});
			this.numericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// gotoSiteLabel
			// 
			this.gotoSiteLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gotoSiteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
			this.gotoSiteLabel.ForeColor = System.Drawing.Color.Blue;
			this.gotoSiteLabel.Location = new System.Drawing.Point(8, 176);
			this.gotoSiteLabel.Name = "gotoSiteLabel";
			this.gotoSiteLabel.Size = new System.Drawing.Size(208, 16);
			this.gotoSiteLabel.TabIndex = 4;
			this.gotoSiteLabel.Text = "www.vendor.example";
			this.gotoSiteLabel.Click += new System.EventHandler(this.gotoSiteLabel_Click);
			// 
			// mailToLabel
			// 
			this.mailToLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.mailToLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
			this.mailToLabel.ForeColor = System.Drawing.Color.Blue;
			this.mailToLabel.Location = new System.Drawing.Point(8, 196);
			this.mailToLabel.Name = "mailToLabel";
			this.mailToLabel.Size = new System.Drawing.Size(208, 16);
			this.mailToLabel.TabIndex = 5;
			this.mailToLabel.Text = "support@vendor.example";
			this.mailToLabel.Click += new System.EventHandler(this.mailToLabel_Click);
			// 
			// Welcome
			// 
			this.Controls.Add(this.mailToLabel);
			this.Controls.Add(this.gotoSiteLabel);
			this.Controls.Add(this.numericUpDown);
			this.Controls.Add(this.fontSizeLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.panel1);
			this.Name = "Welcome";
			this.Size = new System.Drawing.Size(480, 224);
			this.Load += new System.EventHandler(this.Welcome_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.logoImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
