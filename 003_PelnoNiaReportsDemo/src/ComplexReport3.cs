/*
 * A WinForms control that loads customers, orders and items over OLE DB into one DataSet, shows
 * them in a read-only grid and drives a three-level XLReport through that data. In the DataSet,
 * the CustNo relation links orders to customers and the OrderNo relation links items to orders.
 * The designer method builds the components. The constructor then overrides the template path and
 * connection string and fills the tables. The two buttons call xlReport.Report or Edit.
 */
namespace PelnoNia.Reports.Demo {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

public class ComplexReport3 : UserControl {
  private System.Windows.Forms.Panel panel1;
  private System.Data.OleDb.OleDbConnection oleDbConnection;
  private XLReport xlReport;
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
  private System.Windows.Forms.Button reportButton;
  private System.Windows.Forms.DataGrid complexDataGrid;
  private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
  private System.Data.OleDb.OleDbDataAdapter itemsDataAdapter;
  private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
  private System.Windows.Forms.Button templateButton;

  /// <summary>
  /// Constructor
  /// </summary>
  public ComplexReport3() {
    // Required for Designer support
    InitializeComponent();

    // Keeps only the file name of the designer path and prefixes FormMain.Templates, so
    // "..\Templates\ComplexReport3.xls" becomes FormMain.Templates + "ComplexReport3.xls".
    // FormMain.Templates therefore needs its own trailing separator.
    xlReport.Template =  FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template);
    // All three select commands share this connection, so it must be set before any Fill runs.
    oleDbConnection.ConnectionString = FormMain.ConnectionString;
    // Each name matches a designer TableName, so Fill adds rows to that existing table and adds
    // any query columns it lacks.
    customersDataAdapter.Fill(dataSet, "Customers");
    ordersDataAdapter.Fill(dataSet, "Orders");
    itemsDataAdapter.Fill(dataSet, "Items");
  }
  
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing ) {
    // Child components are released only on an explicit Dispose, not from a finalizer.
    if( disposing ) {
      if(components != null) {
        components.Dispose();
      }
    }
    base.Dispose( disposing );
  }

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
    this.panel1 = new System.Windows.Forms.Panel();
    this.reportButton = new System.Windows.Forms.Button();
    this.templateButton = new System.Windows.Forms.Button();
    this.dataSet = new System.Data.DataSet();
    this.customersTable = new System.Data.DataTable();
    this.dataColumn1 = new System.Data.DataColumn();
    this.ordersTable = new System.Data.DataTable();
    this.dataColumn2 = new System.Data.DataColumn();
    this.dataColumn4 = new System.Data.DataColumn();
    this.itemsTable = new System.Data.DataTable();
    this.dataColumn3 = new System.Data.DataColumn();
    this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
    this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
    this.complexDataGrid = new System.Windows.Forms.DataGrid();
    this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
    this.xlReport = new XLReport(this.components);
    this.customersDatasource = new XLRDatasource();
    this.ordersDatasource = new XLRDatasource();
    this.itemsDatasource = new XLRDatasource();
    this.itemsOleDbCommand = new System.Data.OleDb.OleDbCommand();
    this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
    this.itemsDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
    this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
    this.panel1.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.itemsTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.complexDataGrid)).BeginInit();
    this.SuspendLayout();
    // 
    // panel1
    // 
    this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                       this.reportButton,
                                                                       this.templateButton});
    this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(520, 40);
    this.panel1.TabIndex = 6;
    // 
    // reportButton
    // 
    this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.reportButton.Location = new System.Drawing.Point(128, 8);
    this.reportButton.Name = "reportButton";
    this.reportButton.TabIndex = 6;
    this.reportButton.Text = "Report";
    this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
    // 
    // templateButton
    // 
    this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.templateButton.Location = new System.Drawing.Point(40, 8);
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
    // customersOleDbCommand
    // 
    this.customersOleDbCommand.CommandText = "SELECT * FROM customer where CustNo between 3051 and 3155";
    this.customersOleDbCommand.Connection = this.oleDbConnection;
    // 
    // oleDbConnection
    // 
    this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\x"+
      "lrDemo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System databas"+
      "e=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine" +
      " Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet" +
      " OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:C" +
      "reate System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Copy" +
      " Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB" +
      ":SFP=False";
    // 
    // complexDataGrid
    // 
    this.complexDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
    this.complexDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
    this.complexDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
    this.complexDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
    this.complexDataGrid.CaptionText = "Customers + Orders + Items";
    this.complexDataGrid.DataMember = "";
    this.complexDataGrid.DataSource = this.customersTable;
    this.complexDataGrid.FlatMode = true;
    this.complexDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
    this.complexDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
    this.complexDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
    this.complexDataGrid.Location = new System.Drawing.Point(16, 56);
    this.complexDataGrid.Name = "complexDataGrid";
    this.complexDataGrid.ReadOnly = true;
    this.complexDataGrid.Size = new System.Drawing.Size(472, 160);
    this.complexDataGrid.TabIndex = 7;
    // 
    // ordersOleDbCommand
    // 
    this.ordersOleDbCommand.CommandText = @"SELECT AmountPaid, CustNo, EmpNo, Freight, ItemsTotal, OrderNo, PaymentMethod, PO, SaleDate, ShipDate, ShipToAddr1, ShipToAddr2, ShipToCity, ShipToContact, ShipToCountry, ShipToPhone, ShipToState, ShipToZip, ShipVIA, TaxRate, Terms FROM orders";
    this.ordersOleDbCommand.Connection = this.oleDbConnection;
    // 
    // xlReport
    // 
    this.xlReport.Datasources.Add(this.customersDatasource);
    this.xlReport.Datasources.Add(this.ordersDatasource);
    this.xlReport.Datasources.Add(this.itemsDatasource);
    this.xlReport.Template = "..\\Templates\\ComplexReport3.xls";

    // Assign a BindingContext here or at report time as with a "plain" DataSet
    this.xlReport.BindingContext = this.BindingContext;

    // 
    // customersDatasource
    // 

    // Assign an alias
    this.customersDatasource.Alias = "Customers";

    this.customersDatasource.DataAdapter = this.customersDataAdapter;

    this.customersDatasource.DataSource = this.customersTable;

    // Do not forget to enable!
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

    // The assignment of a "master" datasource may be done by using "MasterSource" property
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
    this.itemsOleDbCommand.CommandText = "Select OrderNo, ItemNo, items.PartNo, Qty, Discount, Description, ListPrice as Se"+
      "llPrice, Qty*ListPrice*(100-Discount)/100 as ExtPrice from items, parts where ite"+
      "ms.PartNo=parts.PartNo";
    this.itemsOleDbCommand.Connection = this.oleDbConnection;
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
    // ComplexReport3
    // 
    this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                this.complexDataGrid,
                                                                this.panel1});
    this.Name = "ComplexReport3";
    this.Size = new System.Drawing.Size(520, 240);
    this.Resize += new System.EventHandler(this.ComplexReport3_Resize);
    this.panel1.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.itemsTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.complexDataGrid)).EndInit();
    this.ResumeLayout(false);

  }

  /// <summary>
  /// Public property to access report component
  /// </summary>
  public XLReport Report {
    get {
      return this.xlReport;
    }
  }

  /// <summary>
  /// "Report" button event handler
  /// </summary>
  private void reportButton_Click(object sender, System.EventArgs e) {
    Cursor.Current = Cursors.WaitCursor;
    try {
      // The finally restores the default cursor even if the report call throws.
      this.xlReport.Report();
    } finally {
      Cursor.Current = Cursors.Default;
    }
  }

  /// <summary>
  /// "Template" button event handler
  /// </summary>
  private void templateButton_Click(object sender, System.EventArgs e) {
    Cursor.Current = Cursors.WaitCursor;
    try {
      this.xlReport.Edit();
    } finally {
      Cursor.Current = Cursors.Default;
    }
  }

  /// <summary>
  /// Correctly re-paints the form parts when resizing 
  /// </summary>
  private void ComplexReport3_Resize(object sender, System.EventArgs e) {
    // The grid fills the area below the panel with small margins. For a 520x240 control and a
    // 40-high panel, it sits at (1,41) and is 518 by 196.
    this.complexDataGrid.Left = 1;
    this.complexDataGrid.Top = this.panel1.Height + 1;
    this.complexDataGrid.Width = this.Width - 2;
    this.complexDataGrid.Height = this.Height - this.panel1.Height - 4;
  }
}

}
