/*
 * Runs a pivot-report demo as a user control. On construction it points the XLReport at a template
 * file in the FormMain.Templates folder and switches to FormMain.ConnectionString. It then fills
 * the Results join and the Customers table into one DataSet. The Results rows appear in a
 * read-only grid. The two buttons call Edit or Report on the same report object, which the Report
 * property also exposes.
 */
namespace PelnoNia.Reports.Demo
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data;


	/// <summary>
	/// Summary description for Pivot2.
	/// </summary>
	public class Pivot2 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.Data.OleDb.OleDbCommand customersCommand;
		private XLRDatasource customersDatasource;
		private XLRDatasource resultsDatasource;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable customersTable;
		private System.Data.DataTable resultsTable;
		private System.Data.OleDb.OleDbCommand resultsCommand;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private System.Data.OleDb.OleDbDataAdapter resultsDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private System.ComponentModel.IContainer components;

		public Pivot2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Keeps only the file name of the designer path, so "..\\Templates\\Pivot2.xls"
			// becomes FormMain.Templates + "Pivot2.xls"; the folder string needs a trailing
			// separator for this to form a valid path.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// Must come before the fills below, or they would query through the designer's
			// connection string.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// Fill opens and closes the connection on its own; Results is loaded first into the
			// table that both the grid and resultsDatasource read.
			resultsDataAdapter.Fill(dataSet,"Results");
			customersDataAdapter.Fill(dataSet,"Customers");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.resultsCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.customersTable = new System.Data.DataTable();
			this.dataSet = new System.Data.DataSet();
			this.resultsTable = new System.Data.DataTable();
			this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
			this.customersCommand = new System.Data.OleDb.OleDbCommand();
			this.resultsDatasource = new PelnoNia.Reports.XLRDatasource();
			this.xlReport = new PelnoNia.Reports.XLReport(this.components);
			this.resultsDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsTable)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.reportButton,
																				 this.templateButton});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 40);
			this.panel1.TabIndex = 6;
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
			// resultsCommand
			// 
			this.resultsCommand.CommandText = "SELECT * FROM Customer, Orders WHERE Customer.CustNo = Orders.CustNo";
			this.resultsCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlr" +
				"Demo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\"" +
				";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type" +
				"=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLED" +
				"B:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create" +
				" System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Loca" +
				"le on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
			// 
			// ordersDataGrid
			// 
			this.ordersDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ordersDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.CaptionText = "Orders";
			this.ordersDataGrid.DataMember = "";
			this.ordersDataGrid.DataSource = this.resultsTable;
			this.ordersDataGrid.FlatMode = true;
			this.ordersDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ordersDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ordersDataGrid.Location = new System.Drawing.Point(40, 56);
			this.ordersDataGrid.Name = "ordersDataGrid";
			this.ordersDataGrid.ReadOnly = true;
			this.ordersDataGrid.RowHeadersVisible = false;
			this.ordersDataGrid.Size = new System.Drawing.Size(400, 112);
			this.ordersDataGrid.TabIndex = 7;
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
																		 this.customersTable,
																		 this.resultsTable});
			// 
			// resultsTable
			// 
			this.resultsTable.TableName = "Results";
			// 
			// customersDatasource
			// 
			this.customersDatasource.Alias = "Customers";
			this.customersDatasource.DataAdapter = this.customersDataAdapter;
			this.customersDatasource.DataSource = this.customersTable;
			// 
			// customersCommand
			// 
			this.customersCommand.CommandText = "Select * From customer";
			this.customersCommand.Connection = this.oleDbConnection;
			// 
			// resultsDatasource
			// 
			this.resultsDatasource.Alias = "Results";
			this.resultsDatasource.DataAdapter = this.resultsDataAdapter;
			this.resultsDatasource.DataMember = "Results";
			this.resultsDatasource.DataSource = this.dataSet;
			this.resultsDatasource.Enabled = true;
			this.resultsDatasource.Range = "SourceRange";
			// 
			// xlReport
			// 
			this.xlReport.ActiveSheet = "Pivot";
			this.xlReport.Datasources.Add(this.resultsDatasource);
			this.xlReport.Datasources.Add(this.customersDatasource);
			this.xlReport.Template = "..\\Templates\\Pivot2.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// resultsDataAdapter
			// 
			this.resultsDataAdapter.SelectCommand = this.resultsCommand;
			// 
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersCommand;
			// 
			// Pivot2
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ordersDataGrid,
																		  this.panel1});
			this.Name = "Pivot2";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Pivot2_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsTable)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		public XLReport Report
		{
			get{return xlReport;}
		}

		private void reportButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The finally block restores the default cursor even if the report call throws.
				xlReport.Report();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}


		private void templateButton_Click(object sender, System.EventArgs e)
		{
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

		/// <summary>
		/// Fits the grid under the panel: at 480×184 with a 40-pixel panel it gets Top 41, Width
		/// 478 and Height 140, ending three pixels above the bottom.
		/// </summary>
		private void Pivot2_Resize(object sender, System.EventArgs e)
		{
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height+1;
			ordersDataGrid.Width = Width - 2;
			ordersDataGrid.Height = Height - panel1.Height - 4;
		}
	}
}
