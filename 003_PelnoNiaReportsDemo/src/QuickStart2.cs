/*
 * Loads customer and order tables through OLE DB into one DataSet, registers both with an XLReport
 * as named datasources, and shows a customer picker above a grid of that customer's orders. The
 * constructor sets things up in order: fill the tables, configure the report and its template,
 * bind the combo, then hook the customers CurrencyManager so that each position change filters the
 * orders view by CustNo, and bind the grid last. The Report button runs the report, and resizing
 * lays the grid out below the top panel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.OleDb;
using System.Configuration;

using PelnoNia.Reports;

namespace PelnoNia.Reports.Demo
{
	public class QuickStart2 : System.Windows.Forms.UserControl
	{
      System.Windows.Forms.Panel panel1;
      string strCustomerSelect;
      string strOrdersSelect;

   
		private System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private System.Windows.Forms.ComboBox customersComboBox;

		private System.ComponentModel.Container components = null;
		private XLReport xlReport = null;
		private DataSet dataSet = null;
		private CurrencyManager customersManager = null;
		private CurrencyManager ordersManager = null;

		public QuickStart2()
		{
			InitializeComponent();

		   strCustomerSelect = "SELECT * FROM customer;";
		   strOrdersSelect   = "SELECT * FROM orders;";


		   AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
		   string connStr = ((string)(configurationAppSettings.GetValue("oleDbConnection.ConnectionString", typeof(string))));


		   OleDbConnection myConnection = new OleDbConnection(connStr);
		   // This replaces the config value read above, so the adapters use
		   // FormMain.ConnectionString.
		   myConnection.ConnectionString = FormMain.ConnectionString;

		   OleDbCommand myCommand = new OleDbCommand(strCustomerSelect, myConnection);
         OleDbDataAdapter myCustomerDataAdapter = new OleDbDataAdapter(myCommand);

		   OleDbCommand myCommandOrders = new OleDbCommand(strOrdersSelect, myConnection);
         OleDbDataAdapter myOrderDataAdapter    = new OleDbDataAdapter(myCommandOrders);

         dataSet = new DataSet();
         dataSet.DataSetName       = "NewDataSet";
         dataSet.EnforceConstraints= false;
         dataSet.Locale = new System.Globalization.CultureInfo("en-US");

         // Create the tables in the DataSet
         dataSet.Tables.Add("Customers");
         dataSet.Tables.Add("Orders");

         // Fill opens and closes the shared connection itself, since it is still closed here.
         myCustomerDataAdapter.Fill(dataSet, "Customers");
         myOrderDataAdapter.Fill(dataSet, "Orders");

         xlReport = new XLReport();
         xlReport.BindingContext = this.BindingContext;
         
		   XLRDatasource customersDatasource = new XLRDatasource();
		   customersDatasource.Alias      = "Customers";
		   customersDatasource.DataSource = dataSet.Tables["Customers"];

		   XLRDatasource ordersDatasource = new XLRDatasource();
		   ordersDatasource.Alias      = "Orders";
		   ordersDatasource.DataSource = dataSet.Tables["Orders"];
		   ordersDatasource.Range      = "OrdersRange";

		   xlReport.Datasources.Add(customersDatasource);
         xlReport.Datasources.Add(ordersDatasource);
         // The joined path has no separator between the FormMain.Templates prefix and the file
         // name, so that prefix must end with one.
         xlReport.Template = FormMain.Templates + System.IO.Path.GetFileName(xlReport.Template) + "QuickStart.xls";

         // Bound to the table itself, as Mono's list controls don't follow a "Table.Column"
         // display member: the combo then shares customersManager, so picking a company moves it.
         customersComboBox.DataSource    = dataSet.Tables["Customers"];

         // These managers come from the same BindingContext the combo uses, so selecting a company
         // moves customersManager.
         customersManager = this.BindingContext[dataSet.Tables["Customers"]] as CurrencyManager;
         customersManager.PositionChanged += new EventHandler(customers_PositionChanged);
         // ordersManager must be set before the manual call below, or the handler dereferences
         // null.
         ordersManager    = this.BindingContext[dataSet.Tables["Orders"]] as CurrencyManager;
         // This call filters the orders to the first customer before any selection is made, which
         // needs at least one customer row, since Current has nothing to return on an empty list.
         customers_PositionChanged(this, EventArgs.Empty);
         // Bound once filtered: Mono's grid keeps the rows it was bound with, the filtered-out ones
         // as "(null)", until the filter changes again.
         ordersDataGrid.DataSource = dataSet.Tables["Orders"];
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
         this.panel1 = new System.Windows.Forms.Panel();
         this.customersComboBox = new System.Windows.Forms.ComboBox();
         this.reportButton = new System.Windows.Forms.Button();
         this.templateButton = new System.Windows.Forms.Button();
         this.ordersDataGrid = new System.Windows.Forms.DataGrid();
         this.panel1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.customersComboBox,
                                                                              this.reportButton,
                                                                              this.templateButton});
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(504, 40);
         this.panel1.TabIndex = 8;
         // 
         // customersComboBox
         // 
         this.customersComboBox.DisplayMember = "Company";
         this.customersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.customersComboBox.Location = new System.Drawing.Point(16, 8);
         this.customersComboBox.Name = "customersComboBox";
         this.customersComboBox.Size = new System.Drawing.Size(264, 21);
         this.customersComboBox.TabIndex = 7;
         this.customersComboBox.ValueMember = "CustNo";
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
         // ordersDataGrid
         // 
         this.ordersDataGrid.AlternatingBackColor = System.Drawing.SystemColors.Window;
         this.ordersDataGrid.BackColor = System.Drawing.SystemColors.Window;
         this.ordersDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
         this.ordersDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.ordersDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
         this.ordersDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
         this.ordersDataGrid.CaptionText = "Orders";
         this.ordersDataGrid.DataMember = "";
         this.ordersDataGrid.FlatMode = true;
         this.ordersDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
         this.ordersDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
         this.ordersDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this.ordersDataGrid.Location = new System.Drawing.Point(116, 80);
         this.ordersDataGrid.Name = "ordersDataGrid";
         this.ordersDataGrid.ReadOnly = true;
         this.ordersDataGrid.RowHeadersVisible = false;
         this.ordersDataGrid.Size = new System.Drawing.Size(272, 88);
         this.ordersDataGrid.TabIndex = 9;
         // 
         // QuickStart2
         // 
         this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                       this.ordersDataGrid,
                                                                       this.panel1});
         this.Name = "QuickStart2";
         this.Size = new System.Drawing.Size(504, 248);
         this.Resize += new System.EventHandler(this.QuickStart2_Resize);
         this.panel1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
         this.ResumeLayout(false);

		}

		/// <summary>
		/// Exposes the instance the Report button runs, with both datasources and the template
		/// already set.
		/// </summary>
		public XLReport Report
		{
			get { return xlReport; }
		}

		/// <summary>
		/// Filters the orders table's view to the current customer. For example, CustNo 1221 gives
		/// the filter "CustNo = 1221", and the orders grid shows only those rows.
		/// </summary>
		private void customers_PositionChanged(object sender, EventArgs e)
      {
	     (ordersManager.List as DataView).RowFilter = "CustNo = " + (customersManager.Current as DataRowView)["CustNo"];
      }
		private void templateButton_Click(object sender, EventArgs e)
		{
	   MessageBox.Show("The template for this sample is specified in code!", "XL Report Demo");
		}

		/// <summary>
		/// The finally block restores the cursor even when Report throws.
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

		/// <summary>
		/// Fills the area below the panel with a small margin. For example, a 504x248 control with
		/// a 40-pixel panel gives a grid at (1,41) that is 502 wide and 204 high.
		/// </summary>
		private void QuickStart2_Resize(object sender, EventArgs e)
		{
		 ordersDataGrid.Left   = 1; 
		 ordersDataGrid.Top    = panel1.Height + 1;
		 ordersDataGrid.Width  = this.Width  - 2; 
		 ordersDataGrid.Height = this.Height - panel1.Height - 4;
		}

	}
}
