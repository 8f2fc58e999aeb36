/*
 * A user control that shows customer orders from an OLE DB database in a read-only grid and lets
 * the user run or edit an XLReport over them. Construction rebinds the designer's template path
 * and connection string to FormMain's values and then fills the Orders table, which the grid and
 * the report datasource both use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for Pro04.
	/// </summary>
	public class Pro04 : System.Windows.Forms.UserControl
	{

		#region Windows Form Designer generated code

		public Pro04()
		{
			InitializeComponent();
			// The designer's relative folder is dropped and FormMain.Templates is used instead,
			// e.g. "..\Templates\Pro04.xls" becomes FormMain.Templates + "Pro04.xls".
			xlReport.Template = FormMain.Templates+Path.GetFileName(xlReport.Template);
			this.oleDbConnection.ConnectionString =
				PelnoNia.Reports.Demo.FormMain.ConnectionString;
			// The shared connection string has to be set first, because Fill runs ordersCommand
			// over oleDbConnection.
			ordersDataAdapter.Fill(dataSet,"Orders");
		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.Data.DataSet dataSet;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private System.Data.OleDb.OleDbCommand ordersCommand;
		private System.Data.DataTable ordersTable;
		private XLRDatasource ordersDatasource;
		private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
	
		private System.ComponentModel.IContainer components;

		#region Form initialization and main

		/// <summary>
		/// components is the container that was handed to the XLReport constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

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
			this.ordersDatasource = new XLRDatasource();
			this.xlReport = new XLReport(this.components);
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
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
			// ordersCommand
			// 
			this.ordersCommand.CommandText = @"SELECT customer.CustNo, customer.Company, orders.PaymentMethod, orders.OrderNo, orders.ShipDate, orders.SaleDate, orders.ItemsTotal, orders.AmountPaid, customer.TaxRate FROM customer INNER JOIN orders ON customer.CustNo = orders.CustNo";
			this.ordersCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\" +
				"xlrDemo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System databa" +
				"se=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engin" +
				"e Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;J" +
				"et OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:" +
				"Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Copy" +
				" Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLED" +
				"B:SFP=False";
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
			this.xlReport.Template = "..\\Templates\\Pro04.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// ordersDataAdapter
			// 
			this.ordersDataAdapter.SelectCommand = this.ordersCommand;
			// 
			// Pro04
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.ordersDataGrid,
																																	this.panel1});
			this.Name = "Pro04";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Pro04_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		public XLReport Report
		{
			get{ return xlReport; }
		}

		private void cmdTemplate_Click(object sender, System.EventArgs e)
		{
			xlReport.Edit();
		}


		#region Report and Template generation
	


		/// <summary>
		/// The wait cursor is reset in finally, so a failed report does not leave it showing.
		/// </summary>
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

		/// <summary>
		/// Fills the area below panel1: a 480x184 control with a 40-high panel gives the grid Top
		/// 41, Width 478 and Height 140.
		/// </summary>
		private void Pro04_Resize(object sender, System.EventArgs e)
		{
			ordersDataGrid.Left       = 1;
			ordersDataGrid.Top        = panel1.Height + 1;
			ordersDataGrid.Width      = Width - 2;
			ordersDataGrid.Height     = Height - panel1.Height - 4;
		}
	}
}
