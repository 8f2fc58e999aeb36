/*
 * Loads customers and orders from an OleDb database into a DataSet whose relation links Orders to
 * Customers by CustNo, and shows the orders of the customer picked in the combo box through that
 * relation. Both tables are also handed to an XLReport as datasources, with orders bound to the
 * same relation and written into the template's OrdersRange. The constructor must point the
 * template and connection at FormMain's locations before filling the tables. The buttons open the
 * template for editing, build the report with StartDate set to the current time, or save the
 * DataSet and the report as SOAP files.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using PelnoNia.Reports;

namespace PelnoNia.Reports.Demo
{
  public class UnboundData1 : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.Panel panel1;
    private System.Data.OleDb.OleDbConnection oleDbConnection;
    private PelnoNia.Reports.XLReport xlReport;
    private System.Data.DataSet dataSet;
    private System.ComponentModel.IContainer components;
    private System.Data.DataColumn dataColumn1;
    private System.Data.DataColumn dataColumn2;
    private System.Data.DataColumn dataColumn3;
    private System.Windows.Forms.ComboBox customerComboBox;
    protected System.Windows.Forms.Button reportButton;
    private System.Windows.Forms.Button templateButton;
    private System.Data.OleDb.OleDbCommand customersOleDbCommand;
    private System.Data.OleDb.OleDbCommand ordersOleDbCommand;
    private PelnoNia.Reports.XLRDatasource customersDatasource;
    private PelnoNia.Reports.XLRDatasource ordersDatasource;
    private System.Data.DataTable customersTable;
    private System.Data.DataTable ordersTable;
    private PelnoNia.Reports.XLRParameter startDateParameter;
    private System.Windows.Forms.Button serializeButton;
    private System.Data.OleDb.OleDbDataAdapter ordersDataAdapter;
    private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
    private System.Windows.Forms.DataGrid ordersDataGrid;

    public UnboundData1()
    {
      // Required designer support

      InitializeComponent();
      // Path.GetFileName drops the designer's relative folder and keeps only the file name, so the
      // template is looked up under FormMain.Templates.
      xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
      // This must come before the Fill calls, because both adapters' commands share this
      // connection and would otherwise open the designer's relative database path.
      oleDbConnection.ConnectionString = FormMain.ConnectionString;
      // Data filling
      customersDataAdapter.Fill(dataSet, "Customers");
      // The DataSet has EnforceConstraints off, so an order whose CustNo has no matching customer
      // does not make this Fill throw.
      ordersDataAdapter.Fill(dataSet, "Orders");
    }

    #region Class Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.panel1 = new System.Windows.Forms.Panel();
      this.serializeButton = new System.Windows.Forms.Button();
      this.customerComboBox = new System.Windows.Forms.ComboBox();
      this.customersTable = new System.Data.DataTable();
      this.dataColumn1 = new System.Data.DataColumn();
      this.reportButton = new System.Windows.Forms.Button();
      this.templateButton = new System.Windows.Forms.Button();
      this.dataSet = new System.Data.DataSet();
      this.ordersTable = new System.Data.DataTable();
      this.dataColumn2 = new System.Data.DataColumn();
      this.dataColumn3 = new System.Data.DataColumn();
      this.xlReport = new PelnoNia.Reports.XLReport(this.components);
      this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
      this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
      this.customersOleDbCommand = new System.Data.OleDb.OleDbCommand();
      this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
      this.ordersDatasource = new PelnoNia.Reports.XLRDatasource();
      this.ordersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
      this.ordersOleDbCommand = new System.Data.OleDb.OleDbCommand();
      this.startDateParameter = new PelnoNia.Reports.XLRParameter();
      this.ordersDataGrid = new System.Windows.Forms.DataGrid();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this.serializeButton,
                                                                         this.customerComboBox,
                                                                         this.reportButton,
                                                                         this.templateButton});
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(576, 40);
      this.panel1.TabIndex = 6;
      // 
      // serializeButton
      // 
      this.serializeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.serializeButton.Location = new System.Drawing.Point(488, 8);
      this.serializeButton.Name = "serializeButton";
      this.serializeButton.TabIndex = 8;
      this.serializeButton.Text = "Serialize";
      this.serializeButton.Click += new System.EventHandler(this.serializeButton_Click);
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
      this.customersTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                          this.dataColumn1});
      this.customersTable.Constraints.AddRange(new System.Data.Constraint[] {new System.Data.UniqueConstraint("Constraint1", new string[] {
                                                                                                                                             "CustNo"}, false)});
      this.customersTable.TableName = "Customers";
      // 
      // dataColumn1
      // 
      this.dataColumn1.AllowDBNull = false;
      this.dataColumn1.ColumnName = "CustNo";
      this.dataColumn1.DataType = typeof(double);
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
      this.dataSet.Relations.AddRange(new System.Data.DataRelation[] {
                                                                       new System.Data.DataRelation("ordersRelation", "Customers", "Orders", new string[] {
                                                                                                                                                             "CustNo"}, new string[] {
                                                                                                                                                                                        "CustNo"}, false)});
      this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
                                                                 this.customersTable,
                                                                 this.ordersTable});
      // 
      // ordersTable
      // 
      this.ordersTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                       this.dataColumn2,
                                                                       this.dataColumn3});
      this.ordersTable.Constraints.AddRange(new System.Data.Constraint[] {new System.Data.ForeignKeyConstraint("ordersRelation", "Customers", new string[] {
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
      // xlReport
      // 
      this.xlReport.Datasources.Add(this.customersDatasource);
      this.xlReport.Datasources.Add(this.ordersDatasource);
      this.xlReport.Parameters.Add(this.startDateParameter);
      this.xlReport.Template = "..\\Templates\\UnboundData1.xls";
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
      this.customersDataAdapter.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                   new System.Data.Common.DataTableMapping("Table", "Customers", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                               })});
      // 
      // customersOleDbCommand
      // 
      this.customersOleDbCommand.CommandText = "Select * from customer";
      this.customersOleDbCommand.Connection = this.oleDbConnection;
      // 
      // oleDbConnection
      // 
      this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source=..\\DB\\xlrDemo.mdb" +
        ";Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet" +
        " OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;" +
        "Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:" +
        "Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create " +
        "System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Copy Loc" +
        "ale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SF" +
        "P=False";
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
      // startDateParameter
      // 
      this.startDateParameter.ParameterName = "StartDate";
      this.startDateParameter.Type = PelnoNia.Reports.ParamTypes.xlrDateTime;
      this.startDateParameter.Value = new System.DateTime(1976, 2, 23, 0, 0, 0, 0);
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
      // UnboundData1
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.ordersDataGrid,
                                                                  this.panel1});
      this.Name = "UnboundData1";
      this.Size = new System.Drawing.Size(576, 184);
      this.Resize += new System.EventHandler(this.UnboundData1_Resize);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Gives the host the report component, for example so it can run the report without the
    /// buttons.
    /// </summary>
    public XLReport Report
    {
      get{return xlReport;}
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

    private void reportButton_Click(object sender, System.EventArgs e)
    {
      // Replaces the designer's fixed StartDate with the current time on every run, so each report
      // carries the moment it was built.
      startDateParameter.Value = DateTime.Now;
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

    /// <summary>
    /// Fills the control below the panel with a one-pixel margin; for the designer size of 576 by
    /// 184 and a 40-pixel panel, the grid sits at top 41 with width 574 and height 140.
    /// </summary>
    private void UnboundData1_Resize(object sender, System.EventArgs e)
    {
      ordersDataGrid.Left = 1;
      ordersDataGrid.Top = panel1.Height+1;
      ordersDataGrid.Width = Width-2;
      ordersDataGrid.Height = Height-panel1.Height-4;
    }

    private void serializeButton_Click(object sender, System.EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // Serialization - SOAP format
        SoapFormatter formatter = new SoapFormatter();
        // File.Create overwrites an existing file, so each click replaces the previous dataset.xml
        // beside the database.
        using (FileStream soap = File.Create(Path.GetDirectoryName(FormMain.Database)+@"\dataset.xml"))
          formatter.Serialize(soap, dataSet);
        using (FileStream soap = File.Create(Path.GetDirectoryName(FormMain.Database)+@"\xlreport.xml"))
        {
          // StartDate is refreshed before serializing so the saved report holds the current time,
          // as a generated report would.
          startDateParameter.Value = DateTime.Now;
          formatter.Serialize(soap, xlReport);
        }
        MessageBox.Show("The serialization is completed. Look a demo Deserialize report.", "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }
  }
}
