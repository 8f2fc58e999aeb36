/*
 * Fills a single Customers table from an OLE DB query and binds four read-only text boxes to its
 * CustNo, Company, City and Phone columns. The arrow buttons move the current row through this
 * control's BindingContext, and the text boxes follow that row. xlReport is given the same
 * BindingContext. The Template and Report buttons open the template or build the report from the
 * one Customers datasource, which names no range.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Browses the customer table one record at a time and builds a report from it without a
	/// named range.
	/// </summary>
	public class NoRange2 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.Windows.Forms.Binding custnoBind;
		private System.Windows.Forms.Binding companyBind;
		private System.Windows.Forms.Binding cityBind;
		private System.Windows.Forms.Binding phoneBind;
		private System.Data.OleDb.OleDbCommand customersCommand;
		private XLRDatasource customersDatasource;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable customersTable;
		private System.Windows.Forms.Button lastButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button previousButton;
		private System.Windows.Forms.Button firstButton;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.Label custnoLabel;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.Label cityLabel;
		private System.Windows.Forms.Label phoneLabel;
		private System.Windows.Forms.TextBox custnoTextBox;
		private System.Windows.Forms.TextBox companyTextBox;
		private System.Windows.Forms.TextBox cityTextBox;
		private System.Windows.Forms.TextBox phoneTextBox;
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private System.ComponentModel.IContainer components;

		public NoRange2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// "..\Templates\NoRange2.xls" becomes FormMain.Templates + "NoRange2.xls".
			xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
			// Set before Fill, because the adapter's command uses this connection.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// customersTable declares no columns, so Fill creates them from the query's explicit
			// column list.
			customersDataAdapter.Fill(dataSet, "Customers");

			// The table has its columns only after Fill, so the bindings are made here.
			custnoBind = new System.Windows.Forms.Binding("Text", customersTable, "CustNo");
			companyBind = new System.Windows.Forms.Binding("Text", customersTable, "Company");
			cityBind = new System.Windows.Forms.Binding("Text", customersTable, "City");
			phoneBind = new System.Windows.Forms.Binding("Text", customersTable, "Phone");

			// The text boxes take their parent's BindingContext, so they share the currency
			// manager that the navigation buttons move.
			custnoTextBox.DataBindings.Add(custnoBind);
			companyTextBox.DataBindings.Add(companyBind);
			cityTextBox.DataBindings.Add(cityBind);
			phoneTextBox.DataBindings.Add(phoneBind);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lastButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.previousButton = new System.Windows.Forms.Button();
			this.firstButton = new System.Windows.Forms.Button();
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.custnoTextBox = new System.Windows.Forms.TextBox();
			this.companyTextBox = new System.Windows.Forms.TextBox();
			this.cityTextBox = new System.Windows.Forms.TextBox();
			this.phoneTextBox = new System.Windows.Forms.TextBox();
			this.custnoLabel = new System.Windows.Forms.Label();
			this.companyLabel = new System.Windows.Forms.Label();
			this.cityLabel = new System.Windows.Forms.Label();
			this.phoneLabel = new System.Windows.Forms.Label();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.xlReport = new PelnoNia.Reports.XLReport(this.components);
			this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
			this.customersCommand = new System.Data.OleDb.OleDbCommand();
			this.customersTable = new System.Data.DataTable();
			this.dataSet = new System.Data.DataSet();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			this.SuspendLayout();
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
			this.panel1.Size = new System.Drawing.Size(392, 40);
			this.panel1.TabIndex = 7;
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
			// custnoTextBox
			// 
			this.custnoTextBox.Location = new System.Drawing.Point(24, 72);
			this.custnoTextBox.Name = "custnoTextBox";
			this.custnoTextBox.ReadOnly = true;
			this.custnoTextBox.TabIndex = 8;
			this.custnoTextBox.Text = "";
			// 
			// companyTextBox
			// 
			this.companyTextBox.Location = new System.Drawing.Point(152, 72);
			this.companyTextBox.Name = "companyTextBox";
			this.companyTextBox.ReadOnly = true;
			this.companyTextBox.Size = new System.Drawing.Size(208, 20);
			this.companyTextBox.TabIndex = 9;
			this.companyTextBox.Text = "";
			// 
			// cityTextBox
			// 
			this.cityTextBox.Location = new System.Drawing.Point(24, 136);
			this.cityTextBox.Name = "cityTextBox";
			this.cityTextBox.ReadOnly = true;
			this.cityTextBox.TabIndex = 10;
			this.cityTextBox.Text = "";
			// 
			// phoneTextBox
			// 
			this.phoneTextBox.Location = new System.Drawing.Point(152, 136);
			this.phoneTextBox.Name = "phoneTextBox";
			this.phoneTextBox.ReadOnly = true;
			this.phoneTextBox.Size = new System.Drawing.Size(208, 20);
			this.phoneTextBox.TabIndex = 11;
			this.phoneTextBox.Text = "";
			// 
			// custnoLabel
			// 
			this.custnoLabel.Location = new System.Drawing.Point(24, 48);
			this.custnoLabel.Name = "custnoLabel";
			this.custnoLabel.Size = new System.Drawing.Size(100, 16);
			this.custnoLabel.TabIndex = 12;
			this.custnoLabel.Text = "#";
			// 
			// companyLabel
			// 
			this.companyLabel.Location = new System.Drawing.Point(152, 48);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.Size = new System.Drawing.Size(100, 16);
			this.companyLabel.TabIndex = 13;
			this.companyLabel.Text = "Company";
			// 
			// cityLabel
			// 
			this.cityLabel.Location = new System.Drawing.Point(24, 112);
			this.cityLabel.Name = "cityLabel";
			this.cityLabel.Size = new System.Drawing.Size(100, 16);
			this.cityLabel.TabIndex = 14;
			this.cityLabel.Text = "City";
			// 
			// phoneLabel
			// 
			this.phoneLabel.Location = new System.Drawing.Point(152, 112);
			this.phoneLabel.Name = "phoneLabel";
			this.phoneLabel.Size = new System.Drawing.Size(100, 16);
			this.phoneLabel.TabIndex = 15;
			this.phoneLabel.Text = "Phone";
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrDe" +
				"mo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";J" +
				"et OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;" +
				"Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:G" +
				"lobal Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create Sys" +
				"tem Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale o" +
				"n Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
			// 
			// xlReport
			// 
			this.xlReport.Datasources.Add(this.customersDatasource);
			this.xlReport.Template = "..\\Templates\\NoRange2.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// customersDatasource
			// 
			this.customersDatasource.Alias = "Customers";
			this.customersDatasource.DataAdapter = this.customersDataAdapter;
			this.customersDatasource.DataSource = this.customersTable;
			this.customersDatasource.Enabled = true;
			// 
			// customersCommand
			// 
			this.customersCommand.CommandText = "SELECT Addr1, Addr2, City, Company, Contact, Country, CustNo, FAX, LastInvoiceDat" +
				"e, Phone, State, TaxRate, Zip FROM customer";
			this.customersCommand.Connection = this.oleDbConnection;
			// 
			// customersTable
			// 
			this.customersTable.TableName = "Customers";
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.customersTable});
			// 
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersCommand;
			// 
			// NoRange2
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.phoneLabel,
																		  this.cityLabel,
																		  this.companyLabel,
																		  this.custnoLabel,
																		  this.phoneTextBox,
																		  this.cityTextBox,
																		  this.companyTextBox,
																		  this.custnoTextBox,
																		  this.panel1});
			this.Name = "NoRange2";
			this.Size = new System.Drawing.Size(392, 232);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the report component that the Template and Report buttons drive.
		/// </summary>
		public XLReport Report
		{
			get { return xlReport; }
		}

		private void templateButton_Click(object sender, System.EventArgs e)
		{
			// The finally block restores the default cursor even if Edit throws.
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

		private void reportButton_Click(object sender, System.EventArgs e)
		{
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

		private void firstButton_Click(object sender, System.EventArgs e)
		{
			// BindingContext[customersTable] is the currency manager shared with the four bound
			// text boxes. Setting Position moves all of them to that row.
			this.BindingContext[customersTable].Position = 0;
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// The currency manager clamps Position to the last row, so Next on the last record
			// leaves it there. Previous likewise stops at row 0.
			this.BindingContext[customersTable].Position += 1;
		}

		private void previousButton_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[customersTable].Position -= 1;
		}

		private void lastButton_Click(object sender, System.EventArgs e)
		{
			// Count - 1 is the last row, so a table of 55 customers gives Position 54. On an empty
			// table the manager has no current row, and Position stays unchanged.
			this.BindingContext[customersTable].Position = this.BindingContext[customersTable].Count - 1;
		}
	}
}
