/*
 * Runs one join of customers and orders into the "Results" table and shows the rows in a read-only
 * grid. resultsDatasource hands the same DataSet member to xlReport with the range "SourceRange",
 * and the report's active sheet is "Pivot". The constructor needs InitializeComponent first, then
 * swaps in the shared template folder and connection string before the single Fill. The Template
 * and Report buttons call xlReport.Edit and xlReport.Report under a wait cursor.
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
	/// Sends the customers' orders to the source range of a pivot table in the template.
	/// </summary>
	public class Pivot1 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private XLRDatasource resultsDatasource;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable resultsTable;
		private System.Data.OleDb.OleDbCommand resultsCommand;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid resultsDataGrid;
		private System.Data.OleDb.OleDbDataAdapter resultsDataAdapter;
		private System.ComponentModel.IContainer components;

		public Pivot1()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// "..\Templates\Pivot1.xls" becomes FormMain.Templates + "Pivot1.xls".
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// Must come before the Fill below, which opens the connection using this string.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// resultsTable declares no columns, so Fill creates them from the query's six fields.
			resultsDataAdapter.Fill(dataSet,"Results");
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
			this.resultsDataGrid = new System.Windows.Forms.DataGrid();
			this.dataSet = new System.Data.DataSet();
			this.resultsTable = new System.Data.DataTable();
			this.resultsDatasource = new PelnoNia.Reports.XLRDatasource();
			this.xlReport = new PelnoNia.Reports.XLReport(this.components);
			this.resultsDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resultsDataGrid)).BeginInit();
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
			this.resultsCommand.CommandText = "SELECT customer.Company, customer.Country, orders.OrderNo, orders.SaleDate, orde" +
				"rs.ItemsTotal, orders.AmountPaid FROM customer INNER JOIN orders ON customer.Cus" +
				"tNo = orders.CustNo";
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
			// resultsDataGrid
			// 
			this.resultsDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.resultsDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.resultsDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.resultsDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.resultsDataGrid.CaptionText = "Orders";
			this.resultsDataGrid.DataMember = "";
			this.resultsDataGrid.DataSource = this.resultsTable;
			this.resultsDataGrid.FlatMode = true;
			this.resultsDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.resultsDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.resultsDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.resultsDataGrid.Location = new System.Drawing.Point(40, 56);
			this.resultsDataGrid.Name = "resultsDataGrid";
			this.resultsDataGrid.ReadOnly = true;
			this.resultsDataGrid.RowHeadersVisible = false;
			this.resultsDataGrid.Size = new System.Drawing.Size(400, 112);
			this.resultsDataGrid.TabIndex = 7;
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.resultsTable});
			// 
			// resultsTable
			// 
			this.resultsTable.TableName = "Results";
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
			this.xlReport.Template = "..\\Templates\\Pivot1.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// resultsDataAdapter
			// 
			this.resultsDataAdapter.SelectCommand = this.resultsCommand;
			// 
			// Pivot1
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.resultsDataGrid,
																		  this.panel1});
			this.Name = "Pivot1";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Pivot1_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.resultsDataGrid)).EndInit();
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
			// The finally block restores the default cursor even if Report throws.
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

		private void Pivot1_Resize(object sender, System.EventArgs e)
		{
			// For a 480x184 control under the 40-pixel panel, the grid becomes 478x140 at (1, 41).
			resultsDataGrid.Left = 1;
			resultsDataGrid.Top = panel1.Height+1;
			resultsDataGrid.Width = Width - 2;
			resultsDataGrid.Height = Height - panel1.Height - 4;
		}
	}
}
