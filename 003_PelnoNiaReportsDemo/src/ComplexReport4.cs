/*
 * Loads customers, orders and items through three OLE DB adapters into one DataSet and shows
 * orders and items in two read-only grids under a customer combo box. The same tables feed an
 * XLReport that fills an Excel template, with the customers source as its multisheet source.
 * Master-detail filtering works through RowFilter on each table's view, reached via
 * CurrencyManagers: a customer change filters orders, which then filters items. While the report
 * runs, the AfterMasterMoveNext handler repeats this filtering for each master row. The
 * constructor must fill the tables before taking the managers.
 */
namespace PelnoNia.Reports.Demo
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using System.Globalization;

	/// <summary>
	/// Summary description for ComplexReport4.
	/// </summary>
	public class ComplexReport4 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private XLReport xlReport;
		private System.ComponentModel.IContainer components;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable customersTable;
		private System.Data.DataTable ordersTable;
		private System.Data.DataTable itemsTable;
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
		private System.Windows.Forms.DataGrid itemsDataGrid;
		private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter itemsDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private CurrencyManager customersManager = null;
		private CurrencyManager ordersManager = null;
		private CurrencyManager itemsManager = null;

		public ComplexReport4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Keeps only the file name from the designer path and prefixes it with
			// FormMain.Templates, so "..\Templates\ComplexReport4.xls" becomes Templates +
			// "ComplexReport4.xls".
			xlReport.Template = FormMain.Templates +
				Path.GetFileName(xlReport.Template);

			// Set before any Fill, so all three adapters read the database that FormMain names
			// rather than the designer's.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;

			customersDataAdapter.Fill(dataSet, "Customers");
			ordersDataAdapter.Fill(dataSet, "Orders");
			itemsDataAdapter.Fill(dataSet, "Items");

			// These managers come from this control's BindingContext, which is also assigned to
			// xlReport, so filters set on their views are what the grids and the report see.
			customersManager = this.BindingContext[customersTable] as CurrencyManager;
			customersManager.PositionChanged += new EventHandler(customers_PositionChanged);

			ordersManager = this.BindingContext[ordersTable] as CurrencyManager;
			ordersManager.PositionChanged += new EventHandler(orders_PositionChanged);
			
			itemsManager = this.BindingContext[itemsTable] as CurrencyManager;
		
			// Runs the filter chain once so the grids start filtered to the first customer and its
			// first order.
			customers_PositionChanged(this, EventArgs.Empty);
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
			this.customersTable = new System.Data.DataTable();
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.dataSet = new System.Data.DataSet();
			this.ordersTable = new System.Data.DataTable();
			this.itemsTable = new System.Data.DataTable();
			this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.xlReport = new XLReport(this.components);
			this.customersDatasource = new XLRDatasource();
			this.ordersDatasource = new XLRDatasource();
			this.itemsDatasource = new XLRDatasource();
			this.itemsOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.itemsDataGrid = new System.Windows.Forms.DataGrid();
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.itemsDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsDataGrid)).BeginInit();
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
			// customersTable
			// 
			this.customersTable.TableName = "Customers";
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
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.EnforceConstraints = false;
			this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.customersTable,
																		 this.ordersTable,
																		 this.itemsTable});
			// 
			// ordersTable
			// 
			this.ordersTable.TableName = "Orders";
			// 
			// itemsTable
			// 
			this.itemsTable.TableName = "Items";
			// 
			// customersOleDbCommand
			// 
			this.customersOleDbCommand.CommandText = "SELECT CustNo, Company FROM customer where CustNo between 3051 and 3155";
			this.customersOleDbCommand.Connection = this.oleDbConnection;
			// 
			// oleDbConnection
			// 
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB" +
				"\\xlrDemo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System data" +
				"base=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine" +
				" Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Je" +
				"t OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB" +
				":Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t " +
				"Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet " +
				"OLEDB:SFP=False";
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
			this.ordersDataGrid.Location = new System.Drawing.Point(24, 56);
			this.ordersDataGrid.Name = "ordersDataGrid";
			this.ordersDataGrid.ReadOnly = true;
			this.ordersDataGrid.RowHeadersVisible = false;
			this.ordersDataGrid.Size = new System.Drawing.Size(200, 168);
			this.ordersDataGrid.TabIndex = 7;
			// 
			// ordersOleDbCommand
			// 
			this.ordersOleDbCommand.CommandText = "SELECT OrderNo, AmountPaid, CustNo, EmpNo, Freight, ItemsTotal, PaymentMethod, P" +
				"O, SaleDate, ShipDate, ShipToAddr1, ShipToAddr2, ShipToCity, ShipToContact, ShipT" +
				"oCountry, ShipToPhone, ShipToState, ShipToZip, ShipVIA, TaxRate, Terms FROM order" +
				"s";
			this.ordersOleDbCommand.Connection = this.oleDbConnection;
			// 
			// xlReport
			// 
			this.xlReport.Datasources.Add(this.customersDatasource);
			this.xlReport.Datasources.Add(this.ordersDatasource);
			this.xlReport.Datasources.Add(this.itemsDatasource);
			this.xlReport.MultisheetColumnName = "Company";
			this.xlReport.MultisheetSource = this.customersDatasource;
			this.xlReport.Template = "..\\Templates\\ComplexReport4.xls";
			this.xlReport.AfterMasterMoveNext += new XLReport.XLReportEvents_AfterMasterMoveNextEventHandler(this.xlReport_AfterMasterMoveNext);
			this.xlReport.BindingContext = this.BindingContext;
			// 
			// customersDatasource
			// 
			this.customersDatasource.Alias = "Customers";
			this.customersDatasource.DataAdapter = this.customersDataAdapter;
			this.customersDatasource.DataSource = this.customersTable;
			this.customersDatasource.Enabled = true;
			// 
			// ordersDatasource
			// 
			this.ordersDatasource.Alias = "Orders";
			this.ordersDatasource.DataAdapter = this.ordersDataAdapter;
			this.ordersDatasource.DataSource = this.ordersTable;
			this.ordersDatasource.Enabled = true;
			this.ordersDatasource.Range = "OrdersRange";
			// 
			// itemsDatasource
			// 
			this.itemsDatasource.Alias = "Items";
			this.itemsDatasource.DataAdapter = this.itemsDataAdapter;
			this.itemsDatasource.DataSource = this.itemsTable;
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
			this.itemsDataGrid.CaptionText = "Items";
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
			// itemsDataAdapter
			// 
			this.itemsDataAdapter.SelectCommand = this.itemsOleDbCommand;
			// 
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
			// 
			// ComplexReport4
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.itemsDataGrid,
																		  this.ordersDataGrid,
																		  this.panel1});
			this.Name = "ComplexReport4";
			this.Size = new System.Drawing.Size(520, 240);
			this.Resize += new System.EventHandler(this.ComplexReport4_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemsDataGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gives the host access to the configured report component.
		/// </summary>
		public XLReport Report
		{
			get { return xlReport; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Filters orders to the current customer; for CustNo 3051 the filter is "CustNo = 3051".
		/// It then refilters items, because the current order can change with the order view.
		/// </summary>
		private void customers_PositionChanged(
			object sender, 
			System.EventArgs e)
		{
			(ordersManager.List as DataView).RowFilter =
				"CustNo = " + (customersManager.Current as DataRowView)["CustNo"].ToString();

			orders_PositionChanged(this, EventArgs.Empty);
		}

		private void orders_PositionChanged(
			object sender,
			EventArgs e)
		{
			// When the customer has no orders there is no current order row to read, so the filter
			// falls back to "OrderNo = 0".
			if (ordersManager.Count == 0)
				(itemsManager.List as DataView).RowFilter = "OrderNo = 0";
			else
				(itemsManager.List as DataView).RowFilter =
					"OrderNo = " + (ordersManager.Current as DataRowView)["OrderNo"].ToString();
		}

		private void reportButton_Click(
			object sender, 
			System.EventArgs e)
		{
			// The finally block restores the cursor even if report generation throws.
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

		private void templateButton_Click(
			object sender, 
			System.EventArgs e)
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
		/// Example at height 240 with a 40-pixel panel: orders gets Top 41 and Height
		/// (240-40-4)/2-10 = 88; items gets Top 41+88+5 = 134 and Height 240-134-5 = 101.
		/// </summary>
		private void ComplexReport4_Resize(object sender, System.EventArgs e)
		{
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height + 1;
			ordersDataGrid.Width = Width - 2;
			ordersDataGrid.Height = (Height - panel1.Height - 4) / 2 - 10;

			itemsDataGrid.Left = 1;
			itemsDataGrid.Top = ordersDataGrid.Top + ordersDataGrid.Height + 5;
			itemsDataGrid.Width = Width - 2;
			itemsDataGrid.Height = Height - itemsDataGrid.Top - 5;
		}
		#endregion

		/// <summary>
		/// xlReport calls this after moving to the next master row. For Customers it filters the
		/// detail view by CustNo, and for Orders it filters it by OrderNo, using "OrderNo = 0" when
		/// the master has no rows.
		/// </summary>
		private void xlReport_AfterMasterMoveNext(XLReport Sender, MasterDetailEventArgs sources)
		{
			switch (sources.Master.Alias)
			{
				case "Customers":
					(sources.DetailCurrencyManager.List as DataView).RowFilter =
						"CustNo = " + (sources.MasterCurrencyManager.Current as DataRowView)["CustNo"].ToString();

					if (sources.MasterCurrencyManager.Count == 0)
						(sources.DetailCurrencyManager.List as DataView).RowFilter = "OrderNo = 0";
					break;
				case "Orders":
					if (sources.MasterCurrencyManager.Count == 0)
						(sources.DetailCurrencyManager.List as DataView).RowFilter = "OrderNo = 0";
					else
						(sources.DetailCurrencyManager.List as DataView).RowFilter =
							"OrderNo = " + (sources.MasterCurrencyManager.Current as DataRowView)["OrderNo"].ToString();
					break;
			}
		}
	}
}
