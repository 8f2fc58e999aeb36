/*
 * A user control that loads customers and orders from an OLE DB database into one DataSet and
 * passes them to an XLReport component. The constructor builds the designer components, points the
 * report template and the connection at FormMain's settings, and only then fills both tables. The
 * combo box lists customers by Company, and the grid, bound through "ordersRelation" on the same
 * customers table, shows the selected customer's orders. The two buttons run the report's Edit and
 * Report methods under a wait cursor.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using PelnoNia.Reports;

namespace PelnoNia.Reports.Demo
{
	public class QuickStart : System.Windows.Forms.UserControl
	{
		//=======================================================
		//Designer generated locals
		//=======================================================
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection;
		private PelnoNia.Reports.XLReport xlReport;
		private System.Data.DataSet dataSet;
		private System.ComponentModel.IContainer components;
    private System.Data.DataColumn dataColumn1;
    private System.Data.DataColumn dataColumn2;
    private System.Data.DataColumn dataColumn3;
    private System.Windows.Forms.ComboBox customerComboBox;
    private System.Windows.Forms.Button reportButton;
    private System.Windows.Forms.Button templateButton;
    private System.Data.OleDb.OleDbCommand customersOleDbCommand;
    private System.Data.OleDb.OleDbCommand ordersOleDbCommand;
    private PelnoNia.Reports.XLRDatasource customersDatasource;
    private PelnoNia.Reports.XLRDatasource ordersDatasource;
    private System.Data.DataTable customersTable;
    private System.Data.DataTable ordersTable;
    private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
    private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
    private System.Windows.Forms.DataGrid ordersDataGrid;
		//=======================================================
		//Service methods and constructors
		//=======================================================
		public QuickStart()
		{
			InitializeComponent();

			// Keeps only the designer template's file name and prefixes FormMain.Templates by
			// plain concatenation, so that value must end with a directory separator.
			xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
			// Must be set before the Fill calls below, which run their select commands over this
			// connection.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;

			// EnforceConstraints is false on the DataSet, so orders whose CustNo matches no loaded
			// customer do not make this fill throw.
			customersDataAdapter.Fill(dataSet,"Customers");
			ordersDataAdapter.Fill(dataSet,"Orders");
		}
			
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
      this.xlReport = new PelnoNia.Reports.XLReport(this.components);
      this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
      this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
      this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
      this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
      this.ordersDatasource = new PelnoNia.Reports.XLRDatasource();
      this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
      this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
      this.ordersDataGrid = new System.Windows.Forms.DataGrid();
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
      this.xlReport.Datasources.Add(this.customersDatasource);
      this.xlReport.Datasources.Add(this.ordersDatasource);
      this.xlReport.Template = "..\\Templates\\QuickStart.xls";
      this.xlReport.BindingContext = this.BindingContext;
      // 
      // customersDatasource
      // 
      this.customersDatasource.Alias = "Customers";
      this.customersDatasource.DataAdapter = this.customersDataAdapter;
      this.customersDatasource.DataSource = this.customersTable;
      this.customersDatasource.Enabled = true;
      // 
      // customersDataAdapter
      // 
      this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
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
        "\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine" +
        " Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Je" +
        "t OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB" +
        ":Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t " +
        "Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet" +
        " OLEDB:SFP=False";
      // 
      // ordersDatasource
      // 
      this.ordersDatasource.Alias = "Orders";
      this.ordersDatasource.DataAdapter = this.ordersDataAdapter;
      this.ordersDatasource.DataMember = "ordersRelation";
      this.ordersDatasource.DataSource = this.customersTable;
      this.ordersDatasource.Enabled = true;
      this.ordersDatasource.Range = "OrdersRange";
      // 
      // ordersDataAdapter
      // 
      this.ordersDataAdapter.SelectCommand = this.ordersOleDbCommand;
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
      // QuickStart
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.ordersDataGrid,
                                                                  this.panel1});
      this.Name = "QuickStart";
      this.Size = new System.Drawing.Size(480, 184);
      this.Resize += new System.EventHandler(this.QuickStart_Resize);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
      this.ResumeLayout(false);

    }

		//=======================================================
		//Public methods and attributes
		//=======================================================
		public XLReport Report
		{
			get { return xlReport; }
		}

		//=======================================================
		//Service methods
		//=======================================================
		private void templateButton_Click(object sender, System.EventArgs e)
		{
			// The finally block restores the cursor even when Edit throws.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				xlReport.Edit();
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void reportButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				xlReport.Report();
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Keeps a 1-pixel margin around the grid below the panel; at 480x184 with a 40-pixel panel
		/// the grid sits at (1,41), 478 wide and 140 high.
		/// </summary>
		private void QuickStart_Resize(object sender, System.EventArgs e)
		{
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height + 1;
			ordersDataGrid.Width = Width - 2;
			ordersDataGrid.Height = Height - panel1.Height - 4;
		}
	}
}
