/*
 * A user control that loads customers, orders and items from an OLE DB database into one DataSet,
 * links them with the relations "ordersRelation" and "itemsRelation", shows orders and items in
 * two grids, and drives an XLReport whose three datasources follow the same master-detail chain.
 * The constructor builds the components first, then replaces the template path and connection
 * string, and only then fills the tables. The combo box and the orders grid both bind
 * customersTable through this control's BindingContext, so choosing a customer moves the orders
 * grid. The orders PositionChanged handler then refilters the items grid.
 */
namespace PelnoNia.Reports.Demo {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public class ProMD1 : System.Windows.Forms.UserControl {
        
        private System.Windows.Forms.Panel panel1;
        
        /// <summary>
        /// One connection shared by all three select commands.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection;
        
        private XLReport xlReport;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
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
        
        /// <summary>
        /// Customers is the master, orders name customers as MasterSource, and items name orders,
        /// matching the relation path the items source binds to.
        /// </summary>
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

        public ProMD1() {
            this.InitializeComponent();
            // Keeps only the file name of the designer path and prefixes it by plain string
            // concatenation, so "..\\Templates\\ProMD1.xls" becomes Templates + "ProMD1.xls".
            this.xlReport.Template = PelnoNia.Reports.Demo.FormMain.Templates + System.IO.Path.GetFileName(this.xlReport.Template);
            // Must be set before the Fill calls below, which open this connection.
            oleDbConnection.ConnectionString = PelnoNia.Reports.Demo.FormMain.ConnectionString;
            // Each Fill names an existing table, so the rows land in the designer-built tables and
            // the relations apply to them.
            this.customersDataAdapter.Fill(this.dataSet, "Customers");
            this.ordersDataAdapter.Fill(this.dataSet, "Orders");
            this.itemsDataAdapter.Fill(this.dataSet, "Items");

            // Mono's manager of "ordersRelation.itemsRelation" throws when the customer changes, so
            // the items grid shows the items table, filtered to the order the orders grid shows.
            CurrencyManager orders = (CurrencyManager)this.BindingContext[this.customersTable, "ordersRelation"];
            orders.PositionChanged += new EventHandler(orders_PositionChanged);
            // Called once by hand so the items filter matches the first order before any position
            // change happens.
            orders_PositionChanged(orders, EventArgs.Empty);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only managed components are released here, and only when disposing explicitly.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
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
            this.customersDatasource = new XLRDatasource();
            this.ordersDatasource = new XLRDatasource();
            this.itemsDatasource = new XLRDatasource();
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
            this.dataColumn1.ColumnName = "CustNo";
            this.dataColumn1.DataType = typeof(double);
            // 
            // ordersTable
            // 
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
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "CustNo";
            this.dataColumn2.DataType = typeof(double);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "OrderNo";
            this.dataColumn4.DataType = typeof(double);
            // 
            // itemsTable
            // 
            this.itemsTable.Columns.AddRange(new System.Data.DataColumn[] {
                    this.dataColumn3});
            this.itemsTable.Constraints.AddRange(new System.Data.Constraint[] {
                        new System.Data.ForeignKeyConstraint("itemsRelation", "Orders", new string[] {
                                "OrderNo"}, new string[] {
                                "OrderNo"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.itemsTable.TableName = "Items";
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
            // customersOleDbCommand
            // 
            this.customersOleDbCommand.CommandText = "SELECT CustNo, Company FROM customer where CustNo between 3051 and 3155";
            this.customersOleDbCommand.Connection = this.oleDbConnection;
            // 
            // oleDbConnection
            // 
            this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrD" +
                "emo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet" +
                " OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;Jet" +
                " OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Glob" +
                "al Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System" +
                " Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Copy Locale on C" +
                "ompact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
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
            this.ordersDataGrid.Location = new System.Drawing.Point(24, 56);
            this.ordersDataGrid.Name = "ordersDataGrid";
            this.ordersDataGrid.ReadOnly = true;
            this.ordersDataGrid.RowHeadersVisible = false;
            this.ordersDataGrid.Size = new System.Drawing.Size(200, 168);
            this.ordersDataGrid.TabIndex = 7;
            // 
            // ordersOleDbCommand
            // 
            this.ordersOleDbCommand.CommandText = "SELECT AmountPaid, CustNo, EmpNo, Freight, ItemsTotal, OrderNo, PaymentMethod, PO" +
                ", SaleDate, ShipDate, ShipToAddr1, ShipToAddr2, ShipToCity, ShipToContact, ShipTo" +
                "Country, ShipToPhone, ShipToState, ShipToZip, ShipVIA, TaxRate, Terms FROM order" +
                "s";
            this.ordersOleDbCommand.Connection = this.oleDbConnection;
            // 
            // xlReport
            // 
            xlReport.Datasources.Add(this.customersDatasource);
            xlReport.Datasources.Add(this.ordersDatasource);
            xlReport.Datasources.Add(this.itemsDatasource);
            this.xlReport.Template = "..\\Templates\\ProMD1.xls";
            this.xlReport.BindingContext = base.BindingContext;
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
            this.itemsOleDbCommand.CommandText = "Select OrderNo, ItemNo, items.PartNo, Qty, Discount, Description, ListPrice as Se" +
                "llPrice, Qty*ListPrice*(100-Discount)/100 as ExtPrice from items, parts where ite" +
                "ms.PartNo=parts.PartNo"; 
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
            // customersDataAdapter
            // 
            this.customersDataAdapter.SelectCommand = this.customersOleDbCommand;
            // 
            // itemsDataAdapter
            // 
            this.itemsDataAdapter.SelectCommand = this.itemsOleDbCommand;
            // 
            // ProMD1
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.itemsDataGrid,
                        this.ordersDataGrid,
                        this.panel1});
            this.Name = "ProMD1";
            this.Size = new System.Drawing.Size(520, 240);
            this.Resize += new System.EventHandler(this.ProMD1_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsDataGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Provide access to internal XLReport component
        /// </summary>
        public XLReport Report {
            // Lets a host set report options or run it without the buttons.
            get {
                return xlReport;
            }
        }

        private void orders_PositionChanged(object sender, EventArgs e) {
            CurrencyManager orders = (CurrencyManager)sender;
            // Moving to another customer, Mono leaves the orders without a position for a moment.
            if (orders.Position >= 0)
                itemsTable.DefaultView.RowFilter = "OrderNo = " + ((DataRowView)orders.Current)["OrderNo"];
        }

        private void reportButton_Click(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                // Builds the report on the UI thread, and the finally block restores the cursor
                // even if this throws.
                xlReport.Report();
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }
        private void templateButton_Click(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                // Opens the template for editing, with the same cursor handling as the report
                // button.
                xlReport.Edit();
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }
        private void ProMD1_Resize(object sender, System.EventArgs e) {
            ordersDataGrid.Left = 1;
            ordersDataGrid.Top = panel1.Height + 1;
            ordersDataGrid.Width = Width - 2;
            // The orders grid takes half the space under the panel; with Height 240 and a 40-high
            // panel it gets (240-40-4)/2-10 = 88.
            ordersDataGrid.Height = (Height - panel1.Height - 4)/2 - 10;		

            itemsDataGrid.Left = 1;
            itemsDataGrid.Top = ordersDataGrid.Top + ordersDataGrid.Height + 5;
            itemsDataGrid.Width = Width - 2;
            // The items grid takes what is left; in the same example it starts at 41+88+5 = 134
            // and is 240-134-5 = 101 high.
            itemsDataGrid.Height = Height - itemsDataGrid.Top - 5;		
        }
    }
}
