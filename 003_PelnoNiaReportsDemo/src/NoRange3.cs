/*
 * A user control that shows one customer row at a time from an OLE DB query and builds a
 * spreadsheet report from the same table through XLReport. InitializeComponent links the command,
 * adapter, table and report datasource. The Load handler then swaps in the template folder and
 * connection string from FormMain, fills the table and binds the read-only text boxes. The
 * navigation buttons move the table's position in this control's BindingContext, which is also
 * handed to the report. The Report button sets the export mode from the radio buttons before
 * running the report.
 */
namespace PelnoNia.Reports.Demo
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data.OleDb;

    /// <summary>
    /// Demo that browses the customer table of the sample database and
    /// builds a report from it with <see cref="XLReport.Report()"/>.
    /// </summary>
    public class NoRange3 : UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Binding custnoBind;
		private System.Windows.Forms.Binding firstnameBind;
		private System.Windows.Forms.Binding lastnameBind;
		private System.Windows.Forms.Binding phoneBind;
		private System.Windows.Forms.Binding remarksBind;
		/// <summary>
		/// Created with the components container, so Dispose releases it along with the container.
		/// </summary>
		private PelnoNia.Reports.XLReport xlReport;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private System.Data.OleDb.OleDbCommand custolyCommand;
		private System.Windows.Forms.Button lastButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button previousButton;
		private System.Windows.Forms.Button firstButton;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.Label phoneLabel;
		private System.Windows.Forms.Label lastnameLabel;
		private System.Windows.Forms.Label firstnameLabel;
		private System.Windows.Forms.Label custnoLabel;
		private System.Windows.Forms.Label remarksLabel;
		private System.Windows.Forms.GroupBox modeGroup;
		private System.Windows.Forms.RadioButton modeDDE;
		private System.Windows.Forms.RadioButton modeCSV;
		private System.Windows.Forms.RadioButton modeVariant;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable custolyTable;
		/// <summary>
		/// Registered with xlReport under the alias "Custoly"; it pairs the adapter with the same
		/// table the text boxes display.
		/// </summary>
		private PelnoNia.Reports.XLRDatasource custolyDatasource;
		private System.Windows.Forms.TextBox lastnameTextBox;
		private System.Windows.Forms.TextBox custnoTextBox;
		private System.Windows.Forms.TextBox phoneTextBox;
		private System.Windows.Forms.TextBox firstnameTextBox;
		private System.Windows.Forms.TextBox remarksTextBox;
		private System.Data.OleDb.OleDbDataAdapter custolyDataAdapter;
		private System.ComponentModel.IContainer components;

		public NoRange3()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// The template path and connection string set here are defaults; NoRange3_Load replaces
		/// both before any data is read.
		/// </summary>
		private void InitializeComponent() 
		{ 
			this.components = new System.ComponentModel.Container(); 
			this.phoneLabel = new System.Windows.Forms.Label(); 
			this.lastnameLabel = new System.Windows.Forms.Label(); 
			this.firstnameLabel = new System.Windows.Forms.Label(); 
			this.custnoLabel = new System.Windows.Forms.Label(); 
			this.phoneTextBox = new System.Windows.Forms.TextBox(); 
			this.lastnameTextBox = new System.Windows.Forms.TextBox(); 
			this.firstnameTextBox = new System.Windows.Forms.TextBox(); 
			this.custnoTextBox = new System.Windows.Forms.TextBox(); 
			this.panel1 = new System.Windows.Forms.Panel(); 
			this.lastButton = new System.Windows.Forms.Button(); 
			this.nextButton = new System.Windows.Forms.Button(); 
			this.previousButton = new System.Windows.Forms.Button(); 
			this.firstButton = new System.Windows.Forms.Button(); 
			this.reportButton = new System.Windows.Forms.Button(); 
			this.templateButton = new System.Windows.Forms.Button(); 
			this.remarksTextBox = new System.Windows.Forms.TextBox(); 
			this.remarksLabel = new System.Windows.Forms.Label(); 
			this.modeGroup = new System.Windows.Forms.GroupBox(); 
			this.modeDDE = new System.Windows.Forms.RadioButton(); 
			this.modeCSV = new System.Windows.Forms.RadioButton(); 
			this.modeVariant = new System.Windows.Forms.RadioButton(); 
			this.xlReport = new PelnoNia.Reports.XLReport(this.components); 
			this.custolyDatasource = new PelnoNia.Reports.XLRDatasource(); 
			this.custolyDataAdapter = new System.Data.OleDb.OleDbDataAdapter(); 
			this.custolyCommand = new System.Data.OleDb.OleDbCommand(); 
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection(); 
			this.dataSet = new System.Data.DataSet(); 
			this.custolyTable = new System.Data.DataTable(); 
			this.panel1.SuspendLayout(); 
			this.modeGroup.SuspendLayout(); 
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit(); 
			((System.ComponentModel.ISupportInitialize)(this.custolyTable)).BeginInit(); 
			this.SuspendLayout(); 
			// 
			// phoneLabel 
			// 
			this.phoneLabel.Location = new System.Drawing.Point(152, 120); 
			this.phoneLabel.Name = "phoneLabel"; 
			this.phoneLabel.Size = new System.Drawing.Size(100, 16); 
			this.phoneLabel.TabIndex = 33; 
			this.phoneLabel.Text = "Phone"; 
			// 
			// lastnameLabel 
			// 
			this.lastnameLabel.Location = new System.Drawing.Point(24, 120); 
			this.lastnameLabel.Name = "lastnameLabel"; 
			this.lastnameLabel.Size = new System.Drawing.Size(100, 16); 
			this.lastnameLabel.TabIndex = 32; 
			this.lastnameLabel.Text = "Last name"; 
			// 
			// firstnameLabel 
			// 
			this.firstnameLabel.Location = new System.Drawing.Point(152, 56); 
			this.firstnameLabel.Name = "firstnameLabel"; 
			this.firstnameLabel.Size = new System.Drawing.Size(100, 16); 
			this.firstnameLabel.TabIndex = 31; 
			this.firstnameLabel.Text = "First name"; 
			// 
			// custnoLabel 
			// 
			this.custnoLabel.Location = new System.Drawing.Point(24, 56); 
			this.custnoLabel.Name = "custnoLabel"; 
			this.custnoLabel.Size = new System.Drawing.Size(100, 16); 
			this.custnoLabel.TabIndex = 30; 
			this.custnoLabel.Text = "#"; 
			// 
			// phoneTextBox 
			// 
			this.phoneTextBox.Location = new System.Drawing.Point(152, 144); 
			this.phoneTextBox.Name = "phoneTextBox"; 
			this.phoneTextBox.ReadOnly = true; 
			this.phoneTextBox.Size = new System.Drawing.Size(208, 20); 
			this.phoneTextBox.TabIndex = 29; 
			this.phoneTextBox.Text = "phoneTextBox"; 
			// 
			// lastnameTextBox 
			// 
			this.lastnameTextBox.Location = new System.Drawing.Point(24, 144); 
			this.lastnameTextBox.Name = "lastnameTextBox"; 
			this.lastnameTextBox.ReadOnly = true; 
			this.lastnameTextBox.TabIndex = 28; 
			this.lastnameTextBox.Text = "lastnameTextBox"; 
			// 
			// firstnameTextBox 
			// 
			this.firstnameTextBox.Location = new System.Drawing.Point(152, 80); 
			this.firstnameTextBox.Name = "firstnameTextBox"; 
			this.firstnameTextBox.ReadOnly = true; 
			this.firstnameTextBox.Size = new System.Drawing.Size(208, 20); 
			this.firstnameTextBox.TabIndex = 27; 
			this.firstnameTextBox.Text = "firstnameTextBox"; 
			// 
			// custnoTextBox 
			// 
			this.custnoTextBox.Location = new System.Drawing.Point(24, 80); 
			this.custnoTextBox.Name = "custnoTextBox"; 
			this.custnoTextBox.ReadOnly = true; 
			this.custnoTextBox.TabIndex = 26; 
			this.custnoTextBox.Text = "custnoTextBox"; 
			// 
			// panel1 
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { 
			                                                                 	this.lastButton, 
			                                                                 	this.nextButton, 
			                                                                 	this.previousButton, 
			                                                                 	this.firstButton, 
			                                                                 	this.reportButton, 
			                                                                 	this.templateButton}); 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top; 
			this.panel1.Name = "panel1"; 
			this.panel1.Size = new System.Drawing.Size(552, 40); 
			this.panel1.TabIndex = 25; 
			// 
			// lastButton 
			// 
			this.lastButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.lastButton.Location = new System.Drawing.Point(328, 8); 
			this.lastButton.Name = "lastButton"; 
			this.lastButton.Size = new System.Drawing.Size(32, 23); 
			this.lastButton.TabIndex = 12; 
			this.lastButton.Text = ">>"; 
			this.lastButton.Click += new System.EventHandler(this.lastButton_Click); 
			// 
			// nextButton 
			// 
			this.nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.nextButton.Location = new System.Drawing.Point(288, 8); 
			this.nextButton.Name = "nextButton"; 
			this.nextButton.Size = new System.Drawing.Size(32, 23); 
			this.nextButton.TabIndex = 11; 
			this.nextButton.Text = ">"; 
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click); 
			// 
			// previousButton 
			// 
			this.previousButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.previousButton.Location = new System.Drawing.Point(248, 8); 
			this.previousButton.Name = "previousButton"; 
			this.previousButton.Size = new System.Drawing.Size(32, 23); 
			this.previousButton.TabIndex = 10; 
			this.previousButton.Text = "<"; 
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click); 
			// 
			// firstButton 
			// 
			this.firstButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.firstButton.Location = new System.Drawing.Point(208, 8); 
			this.firstButton.Name = "firstButton"; 
			this.firstButton.Size = new System.Drawing.Size(32, 23); 
			this.firstButton.TabIndex = 9; 
			this.firstButton.Text = "<<"; 
			this.firstButton.Click += new System.EventHandler(this.firstButton_Click); 
			// 
			// reportButton 
			// 
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.reportButton.Location = new System.Drawing.Point(112, 8); 
			this.reportButton.Name = "reportButton"; 
			this.reportButton.TabIndex = 6; 
			this.reportButton.Text = "Report"; 
			this.reportButton.Click += new System.EventHandler(this.reportButton_Click); 
			// 
			// templateButton 
			// 
			this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat; 
			this.templateButton.Location = new System.Drawing.Point(24, 8); 
			this.templateButton.Name = "templateButton"; 
			this.templateButton.TabIndex = 5; 
			this.templateButton.Text = "Template"; 
			this.templateButton.Click += new System.EventHandler(this.templateButton_Click); 
			// 
			// remarksTextBox 
			// 
			this.remarksTextBox.Location = new System.Drawing.Point(384, 80); 
			this.remarksTextBox.Multiline = true; 
			this.remarksTextBox.Name = "remarksTextBox"; 
			this.remarksTextBox.ReadOnly = true; 
			this.remarksTextBox.Size = new System.Drawing.Size(152, 80); 
			this.remarksTextBox.TabIndex = 34; 
			this.remarksTextBox.Text = "remarksTextBox"; 
			// 
			// remarksLabel 
			// 
			this.remarksLabel.Location = new System.Drawing.Point(384, 56); 
			this.remarksLabel.Name = "remarksLabel"; 
			this.remarksLabel.Size = new System.Drawing.Size(56, 16); 
			this.remarksLabel.TabIndex = 35; 
			this.remarksLabel.Text = "Remarks"; 
			// 
			// modeGroup 
			// 
			this.modeGroup.Controls.AddRange(new System.Windows.Forms.Control[] { 
			                                                                    	this.modeDDE, 
			                                                                    	this.modeCSV, 
			                                                                    	this.modeVariant}); 
			this.modeGroup.Location = new System.Drawing.Point(24, 184); 
			this.modeGroup.Name = "modeGroup"; 
			this.modeGroup.Size = new System.Drawing.Size(368, 56); 
			this.modeGroup.TabIndex = 36; 
			this.modeGroup.TabStop = false; 
			this.modeGroup.Text = " Export Mode ";
			// 
			// modeDDE 
			// 
			this.modeDDE.Checked = true; 
			this.modeDDE.Location = new System.Drawing.Point(240, 24); 
			this.modeDDE.Name = "modeDDE"; 
			this.modeDDE.Size = new System.Drawing.Size(96, 16); 
			this.modeDDE.TabIndex = 2; 
			this.modeDDE.TabStop = true; 
			this.modeDDE.Text = "DDE";
			// 
			// modeCSV 
			// 
			this.modeCSV.Location = new System.Drawing.Point(104, 24); 
			this.modeCSV.Name = "modeCSV"; 
			this.modeCSV.Size = new System.Drawing.Size(120, 16); 
			this.modeCSV.TabIndex = 1; 
			this.modeCSV.Text = "CSV (via Clipboard)"; 
			// 
			// modeVariant 
			// 
			this.modeVariant.Location = new System.Drawing.Point(24, 24); 
			this.modeVariant.Name = "modeVariant"; 
			this.modeVariant.Size = new System.Drawing.Size(64, 16); 
			this.modeVariant.TabIndex = 0; 
			this.modeVariant.Text = "Variant"; 
			// 
			// xlReport 
			// 
			this.xlReport.Datasources.Add(this.custolyDatasource); 
			this.xlReport.Template = "..\\Templates\\NoRange3.xls"; 
			this.xlReport.BindingContext = this.BindingContext; 
			// 
			// custolyDatasource 
			// 
			this.custolyDatasource.Alias = "Custoly"; 
			this.custolyDatasource.DataAdapter = this.custolyDataAdapter; 
			this.custolyDatasource.DataSource = this.custolyTable; 
			this.custolyDatasource.Enabled = true; 
			// 
			// custolyDataAdapter 
			// 
			this.custolyDataAdapter.SelectCommand = this.custolyCommand; 
			// 
			// custolyCommand 
			// 
			this.custolyCommand.CommandText = "SELECT CustNo, Last_Name, First_Name, VIP_Status, Address1, Address2, City, [State/Prov] AS StateProv, Post_Code, Country, Phone, Fax, EMail, Remarks FROM custoly"; 
			this.custolyCommand.Connection = this.oleDbConnection; 
			// 
			// oleDbConnection 
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrDemo.mdb" + 
				";Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet OLEDB:R" + 
				"egistry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;Jet OLEDB:Databa" + 
				"se Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1" + 
				";Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Enc" + 
				"rypt Database=False;Jet OLEDB:Don\'t Copy Locale on Compact=False;Jet OLEDB:Compact Without" + 
				" Replica Repair=False;Jet OLEDB:SFP=False"; 
			// 
			// dataSet 
			// 
			this.dataSet.DataSetName = "NewDataSet"; 
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] { this.custolyTable}); 
			// 
			// custolyTable 
			// 
			this.custolyTable.TableName = "Custoly"; 
			// 
			// NoRange3 
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] { 
			                                                          	this.modeGroup, 
			                                                          	this.remarksLabel, 
			                                                          	this.remarksTextBox, 
			                                                          	this.phoneLabel, 
			                                                          	this.lastnameLabel, 
			                                                          	this.firstnameLabel, 
			                                                          	this.custnoLabel, 
			                                                          	this.phoneTextBox, 
			                                                          	this.lastnameTextBox, 
			                                                          	this.firstnameTextBox, 
			                                                          	this.custnoTextBox, 
			                                                          	this.panel1}); 
			this.Name = "NoRange3"; 
			this.Size = new System.Drawing.Size(552, 256); 
			this.Load += new System.EventHandler(this.NoRange3_Load); 
			this.panel1.ResumeLayout(false); 
			this.modeGroup.ResumeLayout(false); 
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit(); 
			((System.ComponentModel.ISupportInitialize)(this.custolyTable)).EndInit(); 
			this.ResumeLayout(false); 

		} 

		/// <summary>
		/// The report instance
		/// </summary>
		public XLReport Report
		{
			get { return xlReport; }
		}

		private void templateButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The finally block restores the cursor even if Edit throws.
				xlReport.Edit();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// The three radio buttons share one group and modeDDE starts checked, so one branch
		/// normally applies; if none is checked, the previous mode stays.
		/// </summary>
		private void reportButton_Click(object sender, System.EventArgs e)
		{
			// Sets the export mode according to selection
			if (modeDDE.Checked)
				xlReport.DataExportMode = DataExportModeConstants.xlrExportDDE;
			else if (modeCSV.Checked)
				xlReport.DataExportMode = DataExportModeConstants.xlrExportCSV;
			else if (modeVariant.Checked)
				xlReport.DataExportMode = DataExportModeConstants.xlrExportVariant;
			// Make a report
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Runs with whatever rows the Load handler filled into custolyTable.
				xlReport.Report();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void firstButton_Click(object sender, System.EventArgs e)
		{
			// The currency manager clamps Position to the row range, so Position-- on the first
			// row and ++ on the last leave it in place.
			this.BindingContext[custolyTable].Position = 0;
		}

		private void previousButton_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[custolyTable].Position--;
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[custolyTable].Position++;
		}

		private void lastButton_Click(object sender, System.EventArgs e)
		{
			// With 5 rows this sets Position to 4, the last index.
			this.BindingContext[custolyTable].Position = this.BindingContext[custolyTable].Count - 1;
		}

		/// <summary>
		/// Fill must come after the connection string is replaced, since it opens the connection
		/// with it. The template keeps only its file name, so "..\Templates\NoRange3.xls" becomes
		/// FormMain.Templates plus "NoRange3.xls".
		/// </summary>
		private void NoRange3_Load(object sender, System.EventArgs e)
		{
			// Prepend the path of the templates.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// Change the connection string
			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// Build up dataset
			custolyDataAdapter.Fill(dataSet, "Custoly");
			// Bind the controls
			custnoBind = new System.Windows.Forms.Binding("Text", custolyTable, "CustNo");
			// Each binding uses custolyTable itself as its source, the same object the navigation
			// buttons index BindingContext with, so all boxes follow one shared position.
			firstnameBind = new System.Windows.Forms.Binding("Text", custolyTable, "First_Name");
			lastnameBind = new System.Windows.Forms.Binding("Text", custolyTable, "Last_Name");
			phoneBind = new System.Windows.Forms.Binding("Text", custolyTable, "Phone");
			remarksBind = new System.Windows.Forms.Binding("Text", custolyTable, "Remarks");
			custnoTextBox.DataBindings.Add(custnoBind);
			firstnameTextBox.DataBindings.Add(firstnameBind);
			lastnameTextBox.DataBindings.Add(lastnameBind);
			phoneTextBox.DataBindings.Add(phoneBind);
			remarksTextBox.DataBindings.Add(remarksBind);
		}
	}
}
