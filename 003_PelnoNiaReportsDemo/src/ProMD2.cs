/*
 * A user control that loads customers, their orders and each order's items from an OLE DB database
 * into one DataSet. The DataSet links customers to orders and orders to items by relations. A
 * combo box picks the customer, and two grids show that customer's orders and the current order's
 * items. The same tables back an XLReport, whose datasources follow the same master-detail chain,
 * and two buttons run its Report and Edit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using PelnoNia.Reports;

namespace PelnoNia.Reports.Demo
{
	public class ProMD2 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private PelnoNia.Reports.XLReport xlReport;
		private System.ComponentModel.IContainer components;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable customersTable;
		private System.Data.DataTable ordersTable;
		private System.Data.DataTable itemsTable;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.OleDb.OleDbCommand ordersOleDbCommand;
		private System.Data.OleDb.OleDbCommand customersOleDbCommand;
		private System.Data.OleDb.OleDbCommand itemsOleDbCommand;
		private XLRDatasource customersDatasource;
		private XLRDatasource ordersDatasource;
		private XLRDatasource itemsDatasource;
		private System.Windows.Forms.ComboBox customerComboBox;
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter itemsDataAdapter;
		private System.Windows.Forms.DataGrid itemsDataGrid;

		public ProMD2()
		{
			InitializeComponent();
			// Keeps only the file name of the designer's template path and puts it under the
			// FormMain.Templates folder.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// This has to be set before the Fill calls below, which open the connection with this
			// string.
			oleDbConnection.ConnectionString = 
				FormMain.ConnectionString;
			
			// The table names passed here must match the tables that the relations and report
			// datasources name.
			customersDataAdapter.Fill(dataSet, "Customers");
			ordersDataAdapter.Fill(dataSet, "Orders");
			itemsDataAdapter.Fill(dataSet, "Items");

			// Mono's manager of "ordersRelation.itemsRelation" throws when the customer changes, so
			// the items grid shows the items table, filtered to the order the orders grid shows.
			CurrencyManager orders = (CurrencyManager)BindingContext[customersTable, "ordersRelation"];
			orders.PositionChanged += new EventHandler(orders_PositionChanged);
			// Called once by hand so the items filter matches the first order before the user
			// moves to another.
			orders_PositionChanged(orders, EventArgs.Empty);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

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
			this.dataColumn4 = new System.Data.DataColumn();
			this.itemsTable = new System.Data.DataTable();
			this.dataColumn3 = new System.Data.DataColumn();
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.xlReport = new PelnoNia.Reports.XLReport(this.components);
			this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
			this.ordersDatasource = new PelnoNia.Reports.XLRDatasource();
			this.itemsDatasource = new PelnoNia.Reports.XLRDatasource();
			this.itemsOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.itemsDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.itemsDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.customerComboBox);
			this.panel1.Controls.Add(this.reportButton);
			this.panel1.Controls.Add(this.templateButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 40);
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
                                                                                                                                                                        "CustNo"}, false),
                                                                new System.Data.DataRelation("itemsRelation", "Orders", "Items", new string[] {
                                                                                                                                                  "OrderNo"}, new string[] {
                                                                                                                                                               "OrderNo"}, false)});
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
                                                         this.customersTable,
                                                         this.ordersTable,
                                                         this.itemsTable});
			this.customersTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                  this.dataColumn1});
			this.customersTable.Constraints.AddRange(new System.Data.Constraint[] {
                                                                      new System.Data.UniqueConstraint("Constraint1", new string[] {
                                                                                                                                       "CustNo"}, false)});
			this.customersTable.TableName = "Customers";
			this.dataColumn1.ColumnName = "CustNo";
			this.dataColumn1.DataType = typeof(double);
			this.ordersTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                               this.dataColumn2,
                                                               this.dataColumn4});
			this.ordersTable.Constraints.AddRange(new System.Data.Constraint[] {
                                                                   new System.Data.ForeignKeyConstraint("ordersRelation", "Customers", new string[] {
                                                                                                                                                        "CustNo"}, new string[] {
                                                                                                                                                                        "CustNo"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade),
                                                                   new System.Data.UniqueConstraint("Constraint1", new string[] {
                                                                                                                                    "OrderNo"}, false)});
			this.ordersTable.TableName = "Orders";
			this.dataColumn2.ColumnName = "CustNo";
			this.dataColumn2.DataType = typeof(double);
			this.dataColumn4.ColumnName = "OrderNo";
			this.dataColumn4.DataType = typeof(double);
			this.itemsTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                              this.dataColumn3});
			this.itemsTable.Constraints.AddRange(new System.Data.Constraint[] {
                                                                  new System.Data.ForeignKeyConstraint("itemsRelation", "Orders", new string[] {
                                                                                                                                                    "OrderNo"}, new string[] {
                                                                                                                                                                    "OrderNo"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
			this.itemsTable.TableName = "Items";
			this.dataColumn3.ColumnName = "OrderNo";
			this.dataColumn3.DataType = typeof(double);
			// 
			// reportButton
			// 
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.reportButton.Location = new System.Drawing.Point(384, 8);
			this.reportButton.Name = "reportButton";
			this.reportButton.TabIndex = 6;
			this.reportButton.Text = FormMain.StringsResources.GetString("GenerateReport");
			this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
			// 
			// templateButton
			// 
			this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.templateButton.Location = new System.Drawing.Point(296, 8);
			this.templateButton.Name = "templateButton";
			this.templateButton.TabIndex = 5;
			this.templateButton.Text = FormMain.StringsResources.GetString("EditTemplate");
			this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
			// 
			// customersOleDbCommand
			// 
			this.customersOleDbCommand.CommandText = "SELECT CustNo, Company FROM customer where CustNo between 3051 and 3155";
			this.customersOleDbCommand.Connection = this.oleDbConnection;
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
			this.ordersDataGrid.CaptionText = FormMain.StringsResources.GetString("Orders");
			this.ordersDataGrid.DataMember = "ordersRelation";
			this.ordersDataGrid.DataSource = this.customersTable;
			this.ordersDataGrid.FlatMode = true;
			this.ordersDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ordersDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ordersDataGrid.Location = new System.Drawing.Point(24, 56);
			this.ordersDataGrid.Name = "ordersDataGrid";
			this.ordersDataGrid.ReadOnly = true;
			this.ordersDataGrid.RowHeadersVisible = false;
			this.ordersDataGrid.Size = new System.Drawing.Size(200, 168);
			this.ordersDataGrid.TabIndex = 7;
			// 
			// ordersOleDbCommand
			// 
			this.ordersOleDbCommand.CommandText = "SELECT AmountPaid, CustNo, EmpNo, Freight, ItemsTotal, OrderNo, PaymentMethod, P" +
				"O, SaleDate, ShipDate, ShipToAddr1, ShipToAddr2, ShipToCity, ShipToContact, ShipT" +
				"oCountry, ShipToPhone, ShipToState, ShipToZip, ShipVIA, TaxRate, Terms FROM orde" +
				"rs";
			this.ordersOleDbCommand.Connection = this.oleDbConnection;
			// 
			// xlReport
			// 
			this.xlReport.Datasources.AddRange(new PelnoNia.Reports.XLRDatasource[] {
                                                               this.customersDatasource,
                                                               this.ordersDatasource,
                                                               this.itemsDatasource});
			this.xlReport.Template = "..\\Templates\\ProMD2.xls";
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// customersDatasource
			// 
			this.customersDatasource.Alias = "Customers";
			this.customersDatasource.DataAdapter = this.customersDataAdapter;
			this.customersDatasource.DataSource = this.customersTable;
			this.customersDatasource.Enabled = true;
			this.customersDatasource.Range = "CustomersRange";
			// 
			// ordersDatasource
			// 
			this.ordersDatasource.Alias = "Orders";
			this.ordersDatasource.DataAdapter = this.ordersDataAdapter;
			this.ordersDatasource.DataMember = "ordersRelation";
			this.ordersDatasource.DataSource = this.customersTable;
			this.ordersDatasource.Enabled = true;
			this.ordersDatasource.MasterSource = this.customersDatasource;
			this.ordersDatasource.Range = "OrdersRange";
			// 
			// itemsDatasource
			// 
			this.itemsDatasource.Alias = "Items";
			this.itemsDatasource.DataAdapter = this.itemsDataAdapter;
			this.itemsDatasource.DataMember = "ordersRelation.itemsRelation";
			this.itemsDatasource.DataSource = this.customersTable;
			this.itemsDatasource.Enabled = true;
			this.itemsDatasource.MasterSource = this.ordersDatasource;
			this.itemsDatasource.Range = "ItemsRange";
			// 
			// itemsOleDbCommand
			// 
			this.itemsOleDbCommand.CommandText = "Select OrderNo, ItemNo, items.PartNo, Qty, Discount, Description, ListPrice as " +
				"SellPrice, Qty*ListPrice*(100-Discount)/100 as ExtPrice from items, parts where " +
				"items.PartNo=parts.PartNo";
			this.itemsOleDbCommand.Connection = this.oleDbConnection;
			// 
			// itemsDataGrid
			// 
			this.itemsDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.itemsDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.itemsDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.itemsDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.itemsDataGrid.CaptionText = FormMain.StringsResources.GetString("Items");
			this.itemsDataGrid.DataMember = "";
			this.itemsDataGrid.DataSource = this.itemsTable;
			this.itemsDataGrid.FlatMode = true;
			this.itemsDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.itemsDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.itemsDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.itemsDataGrid.Location = new System.Drawing.Point(264, 56);
			this.itemsDataGrid.Name = "itemsDataGrid";
			this.itemsDataGrid.ReadOnly = true;
			this.itemsDataGrid.RowHeadersVisible = false;
			this.itemsDataGrid.Size = new System.Drawing.Size(200, 168);
			this.itemsDataGrid.TabIndex = 8;
			// 
			// ordersDataAdapter
			// 
			this.ordersDataAdapter.SelectCommand = this.ordersOleDbCommand;
			// 
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
			// 
			// itemsDataAdapter
			// 
			this.itemsDataAdapter.SelectCommand = this.itemsOleDbCommand;
			// 
			// ProMD2
			// 
			this.Controls.Add(this.itemsDataGrid);
			this.Controls.Add(this.ordersDataGrid);
			this.Controls.Add(this.panel1);
			this.Name = "ProMD2";
			this.Size = new System.Drawing.Size(520, 240);
			this.Resize += new System.EventHandler(this.ProMD2_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsDataGrid)).EndInit();
			this.ResumeLayout(false);

		}

		public XLReport Report 
		{
			get{return xlReport;}
		}	

		/// <summary>
		/// Filters the items table's default view to the current order, so order 1003 gives the
		/// filter "OrderNo = 1003". When there is no position, the previous filter stays.
		/// </summary>
		private void orders_PositionChanged(object sender, EventArgs e)
		{
			CurrencyManager orders = (CurrencyManager)sender;
			// Moving to another customer, Mono leaves the orders without a position for a moment.
			if (orders.Position >= 0)
				itemsTable.DefaultView.RowFilter = "OrderNo = " + ((DataRowView)orders.Current)["OrderNo"];
		}

		private void reportButton_Click(object sender, System.EventArgs e)
		{
			// The finally block puts the default cursor back even if Report throws.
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

		private void templateButton_Click(object sender, System.EventArgs e)
		{
			// The default cursor comes back even if Edit throws.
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

		private void ProMD2_Resize(object sender, System.EventArgs e)
		{
			// Stacks the two grids under the panel. For example, with Height 240 and a panel
			// height of 40, the orders grid gets (240-40-4)/2-10 = 88. The items grid then starts
			// at 41+88+5 = 134 and gets 240-134-5 = 101.
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height + 1;
			ordersDataGrid.Width = Width - 2;
			ordersDataGrid.Height = (Height - panel1.Height-4)/2-10;
			
			itemsDataGrid.Left = 1;
			itemsDataGrid.Top = ordersDataGrid.Top + ordersDataGrid.Height + 5;
			itemsDataGrid.Width = Width -2;
			itemsDataGrid.Height = Height - itemsDataGrid.Top - 5;
		}	
	}
}
