/*
 * Loads customers and their orders over one OLE DB connection into a DataSet that links the two
 * tables by CustNo through "ordersRelation". The combo box and the orders grid both bind to
 * customersTable, so the grid shows the orders of whichever customer is selected. The constructor
 * must run InitializeComponent before it redirects the template path and connection string and
 * fills the tables. The buttons then call the XLReport component, whose two datasources use that
 * same table and relation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using PelnoNia.Reports;
using PelnoNia.Reports.Demo;
using System.IO;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for Range1.
	/// </summary>
	public class Range1 : System.Windows.Forms.UserControl
	{
		#region Properties
		/// <summary>
		/// Exposes the report component so a host form can reach its template and datasources.
		/// </summary>
		public XLReport Report
		{
			get
			{
				return this.xlReport;
			}
		}

		#endregion	//	Properties
		#region Constructor
		public Range1()
		{
			// This call is required by the Windows.Forms Designer.
		  InitializeComponent();

			// Keeps only the file name of the designer path and puts FormMain.Templates in front
			// of it, so "..\\Templates\\Range1.xls" becomes FormMain.Templates + "Range1.xls".
			xlReport.Template = FormMain.Templates +
				Path.GetFileName(xlReport.Template);
			this.oleDbConnection.ConnectionString = FormMain.ConnectionString;

			// Both fills run after the connection string is replaced, so both queries use
			// FormMain.ConnectionString.
			customersDataAdapter.Fill(dataSet,		"Customers");
			ordersDataAdapter.Fill(dataSet,				"Orders");
		}

		#endregion	//	Constructor

		#region Form Event Handler
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();

			}
			base.Dispose( disposing );
		}

		#region Designer generated code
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
			this.xlReport = new PelnoNia.Reports.XLReport( this.components );
			this.dsCustomers = new PelnoNia.Reports.XLRDatasource();
			this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
			this.dsOrders = new PelnoNia.Reports.XLRDatasource();
			this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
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
																																			 new System.Data.DataRelation("ordersRelation", "Customers", "Orders", new string[] {"CustNo"}, new string[] {"CustNo"}, false)});
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																																	this.customersTable,
																																	this.ordersTable});
			// 
			// customersTable
			// 
			this.customersTable.Columns.AddRange(new System.Data.DataColumn[] {
																																				 this.dataColumn1});
			this.customersTable.Constraints.AddRange(new System.Data.Constraint[] {
																																							new System.Data.UniqueConstraint("Constraint1", new string[] {"CustNo"}, false)});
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
																																						new System.Data.ForeignKeyConstraint("ordersRelation", "Customers", new string[] {"CustNo"}, new string[] {"CustNo"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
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
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.reportButton.Location = new System.Drawing.Point(384, 8);
			this.reportButton.Name = "reportButton";
			this.reportButton.TabIndex = 6;
			this.reportButton.Text = "Report";
			this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
			// 
			// templateButton
			// 
			this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.templateButton.Location = new System.Drawing.Point(296, 8);
			this.templateButton.Name = "templateButton";
			this.templateButton.TabIndex = 5;
			this.templateButton.Text = "Template";
			this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
			// 
			// xlReport
			// 
			this.xlReport.Datasources.AddRange(new PelnoNia.Reports.XLRDatasource[] {
																																									this.dsCustomers,
																																									this.dsOrders});
			this.xlReport.Template = "..\\Templates\\Range1.xls";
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
			this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrDemo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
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
			// customersDataAdapter
			// 
			this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
			// 
			// ordersDataAdapter
			// 
			this.ordersDataAdapter.SelectCommand = this.ordersOleDbCommand;
			// 
			// Range1
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.ordersDataGrid,
																																	this.panel1});
			this.Name = "Range1";
			this.Size = new System.Drawing.Size(480, 184);
			this.Resize += new System.EventHandler(this.Range1_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion // Designer generated code

		/// <summary>
		/// Keeps the grid under the docked panel with a 1-pixel inset. At the default 480x184 size
		/// with the 40-high panel, the grid gets Left 1, Top 41, Width 478 and Height 140.
		/// </summary>
		private void Range1_Resize(
		  object sender,
		  System.EventArgs e)
		{
		  this.ordersDataGrid.Left = 1;
		  this.ordersDataGrid.Top = this.panel1.Height + 1;
		  this.ordersDataGrid.Width = this.Width - 2;
		  this.ordersDataGrid.Height = this.Height - this.panel1.Height - 4;
		}
		#endregion // Form Event Handler
		#region Variables Declaration
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
        private PelnoNia.Reports.XLReport xlReport;
		private System.Data.DataSet dataSet;
        private PelnoNia.Reports.XLRDatasource dsCustomers;
        private PelnoNia.Reports.XLRDatasource dsOrders;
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
		private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
		private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		#endregion	// Declaration

		/// <summary>
		/// The finally block restores the default cursor even when Edit throws.
		/// </summary>
		private void templateButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.xlReport.Edit();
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
				this.xlReport.Report();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

	}
}
