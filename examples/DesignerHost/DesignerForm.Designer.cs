namespace PelnoNia.Reports.DesignerHost
{
	public partial class DesignerForm
	{
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.FlowLayoutPanel verbsPanel;
		private System.Windows.Forms.Button codeButton;
		private System.Windows.Forms.ListBox componentsListBox;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.TextBox codeTextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used, the design surface with its components too.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				if(surface != null)
					surface.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.topPanel = new System.Windows.Forms.Panel();
			this.verbsPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.codeButton = new System.Windows.Forms.Button();
			this.componentsListBox = new System.Windows.Forms.ListBox();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.codeTextBox = new System.Windows.Forms.TextBox();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.verbsPanel);
			this.topPanel.Controls.Add(this.codeButton);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(984, 36);
			this.topPanel.TabIndex = 0;
			// 
			// verbsPanel
			// 
			this.verbsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.verbsPanel.Location = new System.Drawing.Point(0, 0);
			this.verbsPanel.Name = "verbsPanel";
			this.verbsPanel.Padding = new System.Windows.Forms.Padding(3);
			this.verbsPanel.Size = new System.Drawing.Size(884, 36);
			this.verbsPanel.TabIndex = 0;
			// 
			// codeButton
			// 
			this.codeButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.codeButton.Location = new System.Drawing.Point(884, 0);
			this.codeButton.Name = "codeButton";
			this.codeButton.Size = new System.Drawing.Size(100, 36);
			this.codeButton.TabIndex = 1;
			this.codeButton.Text = "Code";
			this.codeButton.Click += new System.EventHandler(this.codeButton_Click);
			// 
			// componentsListBox
			// 
			this.componentsListBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.componentsListBox.IntegralHeight = false;
			this.componentsListBox.Location = new System.Drawing.Point(0, 36);
			this.componentsListBox.Name = "componentsListBox";
			this.componentsListBox.Size = new System.Drawing.Size(150, 525);
			this.componentsListBox.TabIndex = 1;
			this.componentsListBox.SelectedIndexChanged += new System.EventHandler(this.componentsListBox_SelectedIndexChanged);
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Location = new System.Drawing.Point(150, 36);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(434, 525);
			this.propertyGrid.TabIndex = 2;
			// 
			// codeTextBox
			// 
			this.codeTextBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.codeTextBox.Font = new System.Drawing.Font("Monospace", 8.25F);
			this.codeTextBox.Location = new System.Drawing.Point(584, 36);
			this.codeTextBox.Multiline = true;
			this.codeTextBox.Name = "codeTextBox";
			this.codeTextBox.ReadOnly = true;
			this.codeTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.codeTextBox.Size = new System.Drawing.Size(400, 525);
			this.codeTextBox.TabIndex = 3;
			this.codeTextBox.WordWrap = false;
			// 
			// DesignerForm
			// 
			this.ClientSize = new System.Drawing.Size(984, 561);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.codeTextBox);
			this.Controls.Add(this.componentsListBox);
			this.Controls.Add(this.topPanel);
			this.Name = "DesignerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XLReport designer host";
			this.topPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
