/*
 * Shows customer rows from an OLE DB database in read-only text boxes and builds a report from the
 * same rows. On load, the template path and connection string are replaced with values from
 * FormMain, the table is filled, and the text boxes are bound to its columns. The navigation
 * buttons move the binding position for that table. The report button applies the chosen export
 * mode and runs xlReport, which reads the table through its datasource alias "Custoly".
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoNia.Reports.Demo
{
	public class NoRange4 : UserControl
	{
		private Panel panel1;
		private XLReport xlReport;
		private System.ComponentModel.IContainer components;
		private Binding custnoBind;
		private Binding firstnameBind;
		private Binding lastnameBind;
		private Binding phoneBind;
		private Binding remarksBind;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private System.Data.OleDb.OleDbCommand custolyCommand;
		private Button lastButton;
		private Button nextButton;
		private Button previousButton;
		private Button firstButton;
		private Button reportButton;
		private Button templateButton;
		private Label phoneLabel;
		private Label lastnameLabel;
		private Label firstnameLabel;
		private Label custnoLabel;
		private Label remarksLabel;
		private GroupBox modeGroup;
		private RadioButton modeDDE;
		private RadioButton modeCSV;
		private RadioButton modeVariant;
		private XLRDatasource custolyDatasource;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable custolyTable;
		private TextBox lastnameTextBox;
		private TextBox custnoTextBox;
		private TextBox phoneTextBox;
		private TextBox firstnameTextBox;
		private TextBox remarksTextBox;
		private System.Data.OleDb.OleDbDataAdapter custolyDataAdapter;

		public NoRange4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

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
			this.xlReport.Template = "..\\Templates\\NoRange4.xls";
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
			this.custolyCommand.CommandText = "SELECT CustNo, Last_Name, First_Name, VIP_Status, Address1, Address2, City, [Sta" +
				"te/Prov] AS StateProv, Post_Code, Country, Phone, Fax, EMail, Remarks FROM cust" +
				"oly";
			this.custolyCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrD" +
				"emo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"" +
				"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine T" +
				"ype=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet" +
				" OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Cr" +
				"eate System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Copy" +
				" Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLED" +
				"B:SFP=False";
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.custolyTable});
			// 
			// custolyTable
			// 
			this.custolyTable.TableName = "Custoly";
			// 
			// NoRange4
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
			this.Name = "NoRange4";
			this.Size = new System.Drawing.Size(552, 256);
			this.Load += new System.EventHandler(this.NoRange4_Load);
			this.panel1.ResumeLayout(false);
			this.modeGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.custolyTable)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Gives the host access to the report component built in InitializeComponent.
		/// </summary>
		public XLReport Report
		{
			get {return xlReport;}
		}

		private void templateButton_Click(object sender, EventArgs e)
		{
			// The finally block restores the cursor even if Edit throws.
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				xlReport.Edit();
			} 
			finally 
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void reportButton_Click(object sender, EventArgs e)
		{
			// The three radio buttons share one group and DDE starts checked, so one is normally
			// checked; if none were, the export mode would stay as last set.
			if (modeDDE.Checked) xlReport.DataExportMode = DataExportModeConstants.xlrExportDDE;
			else if (modeCSV.Checked) xlReport.DataExportMode = DataExportModeConstants.xlrExportCSV;
			else if (modeVariant.Checked) xlReport.DataExportMode = DataExportModeConstants.xlrExportVariant;
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				xlReport.Report();
			} 
			finally 
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void firstButton_Click(object sender, EventArgs e)
		{
			this.BindingContext[custolyTable].Position = 0;
		}

		private void previousButton_Click(object sender, EventArgs e)
		{
			// The binding manager clamps Position, so pressing this on the first row stays on row
			// 0.
			this.BindingContext[custolyTable].Position -= 1;
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			this.BindingContext[custolyTable].Position += 1;
		}

		private void lastButton_Click(object sender, EventArgs e)
		{
			// Count minus one is the last index: with 5 rows this sets Position to 4.
			this.BindingContext[custolyTable].Position = this.BindingContext[custolyTable].Count - 1;
		}

		private void NoRange4_Load(object sender, EventArgs e)
		{
			// Only the file name of the template is kept, so "..\Templates\NoRange4.xls" becomes
			// FormMain.Templates + "NoRange4.xls". No separator is added, so Templates must end
			// with one.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);

			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// The name "Custoly" matches custolyTable's TableName, so the rows go into the table
			// that the bindings and the report datasource use.
			custolyDataAdapter.Fill(dataSet, "Custoly");

			// The bindings are created after Fill because binding to a column the table does not
			// yet have fails.
			custnoBind = new Binding("Text", this.custolyTable, "CustNo");
			firstnameBind = new Binding("Text", this.custolyTable, "First_Name");
			lastnameBind = new Binding("Text", this.custolyTable, "Last_Name");
			phoneBind = new Binding("Text", this.custolyTable, "Phone");
			remarksBind = new Binding("Text", this.custolyTable, "Remarks");

			custnoTextBox.DataBindings.Add(custnoBind);
			firstnameTextBox.DataBindings.Add(firstnameBind);
			lastnameTextBox.DataBindings.Add(lastnameBind);
			phoneTextBox.DataBindings.Add(phoneBind);
			remarksTextBox.DataBindings.Add(remarksBind);
		}
	}
}
