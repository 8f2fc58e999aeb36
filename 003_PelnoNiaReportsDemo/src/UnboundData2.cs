/*
 * Builds a one-table DataSet in memory, without a database, and gives it to an XLReport datasource
 * that fills the template's DataRange. The constructor adds seven rows whose cells are left unset
 * in different patterns, so the grid and the report show DBNull beside strings, longs, booleans,
 * doubles and dates. The buttons open the template for editing or generate the report.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using PelnoNia.Reports;

namespace PelnoNia.Reports.Demo
{
  public class UnboundData2 : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.Panel panel1;
    private PelnoNia.Reports.XLReport xlReport;
    private System.Data.DataSet dataSet;
    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Button reportButton;
    private System.Windows.Forms.Button templateButton;
    private System.Data.DataTable dataTable;
    private System.Data.DataColumn dataColumn1;
    private System.Data.DataColumn dataColumn2;
    private System.Data.DataColumn dataColumn3;
    private System.Data.DataColumn dataColumn4;
    private System.Data.DataColumn dataColumn5;
    private System.Windows.Forms.DataGrid dataGrid;
    private PelnoNia.Reports.XLRDatasource dataDatasource;

    public UnboundData2()
    {
      // Required designer support

      InitializeComponent();
      // Only the template's file name is kept and placed under FormMain.Templates, replacing the
      // designer's relative folder.
      xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
      // Construction data 
      for (int i=0; i <= 6; i++)
      {
        // Content of row
        DataRow row = dataTable.NewRow();
        // Rows 1, 3 and 5 each leave some columns unset, which stay DBNull; rows 0, 2, 4 and 6
        // fill every column except booleanColumn.
        switch(i)
        {
          // Row 1 has an empty string and a date one month from today; integer, float and boolean
          // stay null.
          case 1:
            row["stringColumn"] = "";
            row["dateTimeColumn"] = DateTime.Today.AddMonths(i);
            break;        
          // Row 3 stores false, an empty string, the integer -3 from 3 times -1, and a date three
          // years from today; the float stays null.
          case 3:
            row["booleanColumn"] = false;
            row["stringColumn"] = "";
            row["integerColumn"] = i*-1; 
            row["dateTimeColumn"] = DateTime.Today.AddYears(i);
            break;        
          // Row 5 has no float and no date, so both stay null.
          case 5:
            row["booleanColumn"] = false;
            row["integerColumn"] = i; 
            row["stringColumn"] = "CustomData" + i.ToString();
            break;        
          // For row 4 this gives "CustomData4", 4, 12.56 from 4 times 3.14, and a date four days
          // from today.
          default: 
            row["stringColumn"] = "CustomData" + i.ToString();
            row["integerColumn"] = i; 
            row["floatColumn"] = i*3.14; 
            row["dateTimeColumn"] = DateTime.Today.AddDays(i);
            break;        
        }
        // Each row is added once its cells are set, so the table ends with seven rows, numbered 0
        // to 6.
        dataTable.Rows.Add(row);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing)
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
      this.reportButton = new System.Windows.Forms.Button();
      this.templateButton = new System.Windows.Forms.Button();
      this.dataSet = new System.Data.DataSet();
      this.dataTable = new System.Data.DataTable();
      this.dataColumn1 = new System.Data.DataColumn();
      this.dataColumn2 = new System.Data.DataColumn();
      this.dataColumn3 = new System.Data.DataColumn();
      this.dataColumn4 = new System.Data.DataColumn();
      this.dataColumn5 = new System.Data.DataColumn();
      this.xlReport = new PelnoNia.Reports.XLReport(this.components);
      this.dataDatasource = new PelnoNia.Reports.XLRDatasource();
      this.dataGrid = new System.Windows.Forms.DataGrid();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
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
      this.reportButton.Location = new System.Drawing.Point(136, 8);
      this.reportButton.Name = "reportButton";
      this.reportButton.TabIndex = 6;
      this.reportButton.Text = "Report";
      this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
      // 
      // templateButton
      // 
      this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.templateButton.Location = new System.Drawing.Point(48, 8);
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
                                                                 this.dataTable});
      // 
      // dataTable
      // 
      this.dataTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                     this.dataColumn1,
                                                                     this.dataColumn2,
                                                                     this.dataColumn3,
                                                                     this.dataColumn4,
                                                                     this.dataColumn5});
      this.dataTable.TableName = "Data";
      // 
      // dataColumn1
      // 
      this.dataColumn1.Caption = "String";
      this.dataColumn1.ColumnName = "stringColumn";
      // 
      // dataColumn2
      // 
      this.dataColumn2.Caption = "Integer";
      this.dataColumn2.ColumnName = "integerColumn";
      this.dataColumn2.DataType = typeof(long);
      // 
      // dataColumn3
      // 
      this.dataColumn3.Caption = "Boolean";
      this.dataColumn3.ColumnName = "booleanColumn";
      this.dataColumn3.DataType = typeof(bool);
      // 
      // dataColumn4
      // 
      this.dataColumn4.Caption = "Float";
      this.dataColumn4.ColumnName = "floatColumn";
      this.dataColumn4.DataType = typeof(double);
      // 
      // dataColumn5
      // 
      this.dataColumn5.Caption = "DateTime";
      this.dataColumn5.ColumnName = "datetimeColumn";
      this.dataColumn5.DataType = typeof(System.DateTime);
      // 
      // xlReport
      // 
      this.xlReport.Datasources.Add(this.dataDatasource);
      this.xlReport.Template = "..\\Templates\\UnboundData2.xls";
      this.xlReport.BindingContext = this.BindingContext;
      // 
      // dataDatasource
      // 
      this.dataDatasource.Alias = "Data";
      this.dataDatasource.DataSource = this.dataTable;
      this.dataDatasource.Enabled = true;
      this.dataDatasource.Range = "DataRange";
      // 
      // dataGrid
      // 
      this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
      this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
      this.dataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
      this.dataGrid.CaptionText = "Data";
      this.dataGrid.DataMember = "";
      this.dataGrid.DataSource = this.dataTable;
      this.dataGrid.FlatMode = true;
      this.dataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
      this.dataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.dataGrid.Location = new System.Drawing.Point(40, 48);
      this.dataGrid.Name = "dataGrid";
      this.dataGrid.PreferredColumnWidth = 110;
      this.dataGrid.Size = new System.Drawing.Size(424, 120);
      this.dataGrid.TabIndex = 7;
      // 
      // UnboundData2
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.dataGrid,
                                                                  this.panel1});
      this.Name = "UnboundData2";
      this.Size = new System.Drawing.Size(480, 184);
      this.Resize += new System.EventHandler(this.UnboundData2_Resize);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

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
    /// Keeps the grid filling the area below the button panel, one pixel in from the sides, with
    /// four pixels taken off the height.
    /// </summary>
    private void UnboundData2_Resize(object sender, System.EventArgs e)
    {
      dataGrid.Left = 1;
      dataGrid.Top = panel1.Height+1;
      dataGrid.Width = Width-2;
      dataGrid.Height = Height-panel1.Height-4;
    }
  }
}
