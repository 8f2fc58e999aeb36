/*
 * Lists customer orders in a read-only grid and builds a spreadsheet report from those rows, or
 * opens its template for editing. The constructor creates the controls, redirects the template and
 * connection to the locations held by FormMain, and fills the Orders table shared by the grid and
 * the report datasource. The button handlers call the report object under a wait cursor, and the
 * resize handler keeps the grid beneath the button panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for Pro13.
	/// </summary>
	public class Pro13 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.Data.DataSet dataSet;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private OleDbCommand ordersCommand;
		private DataTable ordersTable;
		private XLRDatasource ordersDatasource;
		private OleDbDataAdapter ordersDataAdapter;
		private System.ComponentModel.IContainer components;

		public Pro13()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Drops the designer folder and keeps "Pro13.xls", joined to FormMain.Templates with
			// no separator added, so Templates needs a trailing one.
			xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
			oleDbConnection.ConnectionString = FormMain.ConnectionString;
			// Must follow the connection string assignment. The data goes into ordersTable because
			// its TableName equals "Orders", which the grid and report datasource already
			// reference.
			ordersDataAdapter.Fill(dataSet, "Orders");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null) 
					components.Dispose();
			base.Dispose(disposing);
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
			this.ordersCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersTable = new System.Data.DataTable();
			this.dataSet = new System.Data.DataSet();
			this.ordersDatasource = new PelnoNia.Reports.XLRDatasource();
			this.xlReport = new PelnoNia.Reports.XLReport(this.components);
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.reportButton);
			this.panel1.Controls.Add(this.templateButton);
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
			// ordersCommand
			// 
			this.ordersCommand.CommandText = "SELECT customer.CustNo, customer.Company, orders.PaymentMethod, orders.OrderNo, " +
				"orders.ShipDate, orders.SaleDate, orders.ItemsTotal, orders.AmountPaid, customer" +
				".TaxRate FROM customer INNER JOIN orders ON customer.CustNo = orders.CustNo";
			this.ordersCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\x" +
				"lrDemo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database" +
				"=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine" +
				" Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Je" +
				"t OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:" +
				"Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Co" +
				"py Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLE" +
				"DB:SFP=False";
			// 
			// ordersDataGrid
			// 
			this.ordersDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ordersDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.CaptionText = "Orders";
			this.ordersDataGrid.DataMember = "";
			this.ordersDataGrid.DataSource = this.ordersTable;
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
			// ordersTable
			// 
			this.ordersTable.TableName = "Orders";
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.ordersTable});
			// 
			// ordersDatasource
			// 
			this.ordersDatasource.Alias = "Orders";
			this.ordersDatasource.DataAdapter = this.ordersDataAdapter;
			this.ordersDatasource.DataSource = this.ordersTable;
			this.ordersDatasource.Enabled = true;
			this.ordersDatasource.Range = "OrdersRange";
			// 
			// xlReport
			// 
			this.xlReport.Datasources.Add(this.ordersDatasource);
			this.xlReport.Template = "..\\Templates\\Pro13.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// ordersDataAdapter
			// 
			this.ordersDataAdapter.SelectCommand = this.ordersCommand;
			// 
			// Pro13
			// 
			this.Controls.Add(this.ordersDataGrid);
			this.Controls.Add(this.panel1);
			this.Name = "Pro13";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Pro13_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Report methods	
		public XLReport Report
		{
			get {return xlReport;}
		}

		private void cmdTemplate_Click(object sender, System.EventArgs e)
		{
			xlReport.Edit();
		}

		private void reportButton_Click(object sender, System.EventArgs e)
		{
			// The cursor is reset in finally, so an exception from Report does not leave the wait
			// cursor showing.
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
		#endregion

		private void Pro13_Resize(object sender, System.EventArgs e)
		{
			// Places the grid under the panel with 1-pixel margins: a 480x184 control with a
			// 40-pixel panel gives Top 41, Width 478, Height 140.
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height + 1;
			ordersDataGrid.Width = Width - 2;
			ordersDataGrid.Height = Height - panel1.Height - 4;
		}
	}
}
