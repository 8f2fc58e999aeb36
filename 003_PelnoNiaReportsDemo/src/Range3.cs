/*
 * Shows a customer picker over a grid of that customer's orders and feeds the same data to an
 * XLReport built on the Range3.xls template. The constructor points the template and connection at
 * FormMain's paths, then loads Customers and Orders into one DataSet linked on CustNo. The grid
 * and the report's Orders datasource bind to customersTable through ordersRelation, so the
 * customer chosen in the combo box decides which orders show.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Data;
using PelnoNia.Reports;
using PelnoNia.Reports.Demo;

namespace PelnoNia.Reports.Demo
{
	public class Range3 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.Data.DataSet dataSet;
		private XLRDatasource dsCustomers;
		private XLRDatasource dsOrders;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Windows.Forms.ComboBox customerComboBox;
		protected System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Data.OleDb.OleDbCommand customersOleDbCommand;
		private System.Data.OleDb.OleDbCommand ordersOleDbCommand;
		private System.Data.DataTable customersTable;
		private System.Data.DataTable ordersTable;
		private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private System.Windows.Forms.DataGrid ordersDataGrid;

		public Range3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Keeps only the file name from the designer path, e.g. "Range3.xls", and prefixes
			// FormMain.Templates directly, with no separator added.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// Must be set before the Fill calls below, which open the connection with this string.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;

			// Customers are filled before Orders so that the relation has parent rows for the
			// orders to match.
			customersDataAdapter.Fill(dataSet,"Customers");
			ordersDataAdapter.Fill(dataSet, "Orders");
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
			this.customerComboBox = new System.Windows.Forms.ComboBox();
			this.dataSet = new System.Data.DataSet();
			this.customersTable = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.ordersTable = new System.Data.DataTable();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.xlReport = new XLReport(this.components);
			this.dsCustomers = new XLRDatasource();
			this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.dsOrders = new XLRDatasource();
			this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.customerComboBox,
																				 this.reportButton,
																				 this.templateButton});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 40);
			this.panel1.TabIndex = 6;
			// 
			// customerComboBox
			// 
			this.customerComboBox.BackColor = System.Drawing.SystemColors.Window;
			this.customerComboBox.DataSource = this.customersTable;
			this.customerComboBox.DisplayMember = "Company";
			this.customerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.customerComboBox.Location = new System.Drawing.Point(16, 8);
			this.customerComboBox.Name = "customerComboBox";
			this.customerComboBox.Size = new System.Drawing.Size(264, 21);
			this.customerComboBox.TabIndex = 7;
			this.customerComboBox.ValueMember = "CustNo";
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.EnforceConstraints = false;
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Relations.AddRange(new System.Data.DataRelation[] {
																			   new System.Data.DataRelation("ordersRelation", "Customers", "Orders", new string[] {
																																									"CustNo"}, new string[] {
																																																"CustNo"}, false)});
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.customersTable,
																		 this.ordersTable});
			// 
			// customersTable
			// 
			this.customersTable.Columns.AddRange(new System.Data.DataColumn[] {
																				  this.dataColumn1});
			this.customersTable.Constraints.AddRange(new System.Data.Constraint[] {
			   new System.Data.UniqueConstraint("Constraint1", new string[] {
																			"CustNo"}, false)});
			this.customersTable.TableName = "Customers";
			// 
			// dataColumn1
			// 
			this.dataColumn1.AllowDBNull = false;
			this.dataColumn1.ColumnName = "CustNo";
			this.dataColumn1.DataType = typeof(double);
			// 
			// ordersTable
			// 
			this.ordersTable.Columns.AddRange(new System.Data.DataColumn[] {
																			   this.dataColumn2,
																			   this.dataColumn3});
			this.ordersTable.Constraints.AddRange(new System.Data.Constraint[] {
			   new System.Data.ForeignKeyConstraint("ordersRelation", "Customers", new string[] {
																									 "CustNo"}, new string[] {
																																 "CustNo"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
			this.ordersTable.TableName = "Orders";
			// 
			// dataColumn2
			// 
			this.dataColumn2.AllowDBNull = false;
			this.dataColumn2.ColumnName = "CustNo";
			this.dataColumn2.DataType = typeof(double);
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "OrderNo";
			this.dataColumn3.DataType = typeof(double);
			// 
			// reportButton
			// 
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.reportButton.Location = new System.Drawing.Point(384, 8);
			this.reportButton.Name = "reportButton";
			this.reportButton.TabIndex = 6;
			this.reportButton.Text = "Report";
			this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
			// 
			// templateButton
			// 
			this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.templateButton.Location = new System.Drawing.Point(296, 8);
			this.templateButton.Name = "templateButton";
			this.templateButton.TabIndex = 5;
			this.templateButton.Text = "Template";
			this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
			// 
			// xlReport
			// 
			this.xlReport.Datasources.Add(this.dsCustomers);
			this.xlReport.Datasources.Add(this.dsOrders);
			this.xlReport.Template = "..\\Templates\\Range3.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// dsCustomers
			// 
			this.dsCustomers.Alias = "Customers";
			this.dsCustomers.DataAdapter = this.customersDataAdapter;
			this.dsCustomers.DataSource = this.customersTable;
			this.dsCustomers.Enabled = true;
			// 
			// customersOleDbCommand
			// 
			this.customersOleDbCommand.CommandText = "Select * from customer";
			this.customersOleDbCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlr" +
				"Demo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=" +
				"\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine " +
				"Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet" +
				" OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:C" +
				"reate System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Cop" +
				"y Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLED" +
				"B:SFP=False";
			// 
			// dsOrders
			// 
			this.dsOrders.Alias = "Orders";
			this.dsOrders.DataAdapter = this.ordersDataAdapter;
			this.dsOrders.DataMember = "ordersRelation";
			this.dsOrders.DataSource = this.customersTable;
			this.dsOrders.Enabled = true;
			this.dsOrders.Range = "OrdersRange";
			// 
			// ordersOleDbCommand
			// 
			this.ordersOleDbCommand.CommandText = "select * from orders";
			this.ordersOleDbCommand.Connection = this.oleDbConnection;
			// 
			// ordersDataGrid
			// 
			this.ordersDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ordersDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.CaptionText = "Orders";
			this.ordersDataGrid.DataMember = "ordersRelation";
			this.ordersDataGrid.DataSource = this.customersTable;
			this.ordersDataGrid.FlatMode = true;
			this.ordersDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ordersDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ordersDataGrid.Location = new System.Drawing.Point(48, 48);
			this.ordersDataGrid.Name = "ordersDataGrid";
			this.ordersDataGrid.ReadOnly = true;
			this.ordersDataGrid.RowHeadersVisible = false;
			this.ordersDataGrid.Size = new System.Drawing.Size(280, 120);
			this.ordersDataGrid.TabIndex = 7;
			// 
			// ordersDataAdapter
			// 
			this.ordersDataAdapter.SelectCommand = this.ordersOleDbCommand;
			// 
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
			// 
			// Range3
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ordersDataGrid,
																		  this.panel1});
			this.Name = "Range3";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Range3_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public XLReport Report{ get{ return xlReport; } }

		/// <summary>
		/// Keeps the grid one pixel inside the edges and below the docked panel; at 480x184 with a
		/// 40-high panel it gets top 41, width 478 and height 140.
		/// </summary>
		private void Range3_Resize(object sender, System.EventArgs e)
		{
			ordersDataGrid.Left	= 1;
			ordersDataGrid.Top	= panel1.Height + 1;
			ordersDataGrid.Width	= Width  - 2;
			ordersDataGrid.Height	= Height - panel1.Height - 4;
		}

		private void templateButton_Click(object sender, System.EventArgs e)
		{
			// The finally block restores the cursor even if Edit throws.
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				xlReport.Edit();
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void reportButton_Click(object sender, System.EventArgs e)
		{
			// As with the template button, the finally block resets the cursor even if Report
			// fails.
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				xlReport.Report();
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
	}
}
