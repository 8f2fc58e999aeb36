/*
 * Shows the rows of a customer-to-orders inner join in a read-only grid and produces an XLReport
 * from the same DataTable, which the report reads through a datasource bound to the OrdersRange
 * name. Construction loads the data once, and the Report and Template buttons then act only on
 * what was loaded. Resizing keeps the grid under the button panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using PelnoNia.Reports;
using System.Data.OleDb;

namespace PelnoNia.Reports.Demo
{
	public class Pro19 : System.Windows.Forms.UserControl
    {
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
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Pro19()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
			// Must be set before the Fill below, since the command shares this connection object;
			// otherwise the designer's connection string would be used.
			oleDbConnection.ConnectionString = FormMain.ConnectionString;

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
            this.reportButton = new System.Windows.Forms.Button();
            this.templateButton = new System.Windows.Forms.Button();
            this.ordersCommand = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
            this.ordersDataGrid = new System.Windows.Forms.DataGrid();
            this.ordersTable = new System.Data.DataTable();
            this.dataSet = new System.Data.DataSet();
            this.ordersDatasource = new PelnoNia.Reports.XLRDatasource();
            this.xlReport = new PelnoNia.Reports.XLReport(this.components);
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
            this.ordersCommand.CommandText = "SELECT customer.CustNo, customer.Company, orders.PaymentMethod, orders.OrderNo, " +
                "orders.ShipDate, orders.SaleDate, orders.ItemsTotal, orders.AmountPaid, custome" +
                "r.TaxRate FROM customer INNER JOIN orders ON customer.CustNo = orders.CustNo";
            this.ordersCommand.Connection = this.oleDbConnection;
            // 
            // oleDbConnection
            // 
            this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrD" +
                "emo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=" +
                "\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine " +
                "Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet" +
                " OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:C" +
                "reate System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don\'t Co" +
                "py Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OL" +
                "EDB:SFP=False";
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
            this.xlReport.Template = "..\\Templates\\Pro19.xls";
            this.xlReport.BindingContext = this.BindingContext;
            // 
            // ordersDataAdapter
            // 
            this.ordersDataAdapter.SelectCommand = this.ordersCommand;
            // 
            // Pro19
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.ordersDataGrid,
                                                                           this.panel1});
            this.Name = "Pro19";
            this.Size = new System.Drawing.Size(480, 184);
            this.Resize += new System.EventHandler(this.Pro19_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ordersTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public XLReport Report
		{
			get { return xlReport; }
		}

		/// <summary>
		/// Opens the template like templateButton_Click, but without switching the cursor.
		/// </summary>
		private void cmdTemplate_Click(object sender, EventArgs e)
		{
			xlReport.Edit();
		}
		
		/// <summary>
		/// Sets the wait cursor around report generation; the finally block restores the default
		/// cursor even if Report throws.
		/// </summary>
		private void reportButton_Click(object sender, EventArgs e)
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
		
		private void templateButton_Click(object sender, EventArgs e)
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
		/// Keeps a 1-pixel margin on the left and right and below the panel: width is Width - 2 and
		/// height is Height - panel height - 4, e.g. 184 - 40 - 4 = 140 for the designer size.
		/// </summary>
		private void Pro19_Resize(object sender, EventArgs e)
		{
			ordersDataGrid.Left = 1;
			ordersDataGrid.Top = panel1.Height + 1;
			ordersDataGrid.Width = this.Width - 2;
			ordersDataGrid.Height = this.Height - panel1.Height - 4;
		}
	}
}
