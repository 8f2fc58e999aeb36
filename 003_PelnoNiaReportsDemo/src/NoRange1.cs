/*
 * A user control that fills a customers table through an OLE DB adapter and shows the current
 * row's number, company, state and country in read-only text boxes. Four buttons move through the
 * rows, and two more run the report component's Edit and Report calls. The report component is
 * wired in the designer to the Customers datasource and to this control's BindingContext. The load
 * handler must finish first, because it sets the template path and connection string, fills the
 * table and adds the bindings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Data.OleDb;

using System.Resources;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for NoRange1.
	/// </summary>
	public class NoRange1 : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Panel panel1;
        private OleDbConnection oleDbConnection;
        private PelnoNia.Reports.XLReport xlReport;
        private System.Windows.Forms.Binding custnoBind;
        private System.Windows.Forms.Binding companyBind;
        private System.Windows.Forms.Binding stateBind;
        private System.Windows.Forms.Binding countryBind;
        private System.Data.OleDb.OleDbCommand customersCommand;
        private PelnoNia.Reports.XLRDatasource customersDatasource;
        private System.Data.DataSet dataSet;
        private System.Data.DataTable customersTable;
        private System.Windows.Forms.Button lastButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button previousButton;
        private System.Windows.Forms.Button firstButton;
        private System.Windows.Forms.Button reportButton;
        private System.Windows.Forms.Button templateButton;
        private System.Windows.Forms.Label custnoLabel;
        private System.Windows.Forms.TextBox custnoTextBox;
        private System.Windows.Forms.TextBox companyTextBox;
        private System.Windows.Forms.TextBox stateTextBox;
        private System.Windows.Forms.TextBox countryTextBox;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.Label stateLabel;
        private System.Windows.Forms.Label countryLabel;
        private System.Data.OleDb.OleDbDataAdapter customersDataAdapter;
        
        private System.ComponentModel.IContainer components;

		public NoRange1()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.lastButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.previousButton = new System.Windows.Forms.Button();
            this.firstButton = new System.Windows.Forms.Button();
            this.reportButton = new System.Windows.Forms.Button();
            this.templateButton = new System.Windows.Forms.Button();
            this.custnoTextBox = new System.Windows.Forms.TextBox();
            this.companyTextBox = new System.Windows.Forms.TextBox();
            this.stateTextBox = new System.Windows.Forms.TextBox();
            this.countryTextBox = new System.Windows.Forms.TextBox();
            this.custnoLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.stateLabel = new System.Windows.Forms.Label();
            this.countryLabel = new System.Windows.Forms.Label();
            this.oleDbConnection = new System.Data.OleDb.OleDbConnection();
            this.xlReport = new PelnoNia.Reports.XLReport(this.components);
            this.customersDatasource = new PelnoNia.Reports.XLRDatasource();
            this.customersCommand = new System.Data.OleDb.OleDbCommand();
            this.customersTable = new System.Data.DataTable();
            this.dataSet = new System.Data.DataSet();
            this.customersDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customersTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.lastButton,
                                                                                 this.nextButton,
                                                                                 this.previousButton,
                                                                                 this.firstButton,
                                                                                 this.reportButton,
                                                                                 this.templateButton});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 40);
            this.panel1.TabIndex = 7;
            // 
            // lastButton
            // 
            this.lastButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lastButton.Location = new System.Drawing.Point(328, 8);
            this.lastButton.Name = "lastButton";
            this.lastButton.Size = new System.Drawing.Size(32, 23);
            this.lastButton.TabIndex = 12;
            this.lastButton.Text = ">>";
            this.lastButton.Click += new System.EventHandler(this.lastButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nextButton.Location = new System.Drawing.Point(288, 8);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(32, 23);
            this.nextButton.TabIndex = 11;
            this.nextButton.Text = ">";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // previousButton
            // 
            this.previousButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.previousButton.Location = new System.Drawing.Point(248, 8);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(32, 23);
            this.previousButton.TabIndex = 10;
            this.previousButton.Text = "<";
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // firstButton
            // 
            this.firstButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.firstButton.Location = new System.Drawing.Point(208, 8);
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new System.Drawing.Size(32, 23);
            this.firstButton.TabIndex = 9;
            this.firstButton.Text = "<<";
            this.firstButton.Click += new System.EventHandler(this.firstButton_Click);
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
            // custnoTextBox
            // 
            this.custnoTextBox.Location = new System.Drawing.Point(24, 72);
            this.custnoTextBox.Name = "custnoTextBox";
            this.custnoTextBox.ReadOnly = true;
            this.custnoTextBox.TabIndex = 8;
            this.custnoTextBox.Text = "";
            // 
            // companyTextBox
            // 
            this.companyTextBox.Location = new System.Drawing.Point(152, 72);
            this.companyTextBox.Name = "companyTextBox";
            this.companyTextBox.ReadOnly = true;
            this.companyTextBox.Size = new System.Drawing.Size(208, 20);
            this.companyTextBox.TabIndex = 9;
            this.companyTextBox.Text = "";
            // 
            // stateTextBox
            // 
            this.stateTextBox.Location = new System.Drawing.Point(24, 136);
            this.stateTextBox.Name = "stateTextBox";
            this.stateTextBox.ReadOnly = true;
            this.stateTextBox.TabIndex = 10;
            this.stateTextBox.Text = "";
            // 
            // countryTextBox
            // 
            this.countryTextBox.Location = new System.Drawing.Point(152, 136);
            this.countryTextBox.Name = "countryTextBox";
            this.countryTextBox.ReadOnly = true;
            this.countryTextBox.Size = new System.Drawing.Size(208, 20);
            this.countryTextBox.TabIndex = 11;
            this.countryTextBox.Text = "";
            // 
            // custnoLabel
            // 
            this.custnoLabel.Location = new System.Drawing.Point(24, 48);
            this.custnoLabel.Name = "custnoLabel";
            this.custnoLabel.Size = new System.Drawing.Size(100, 16);
            this.custnoLabel.TabIndex = 12;
            this.custnoLabel.Text = "#";
            // 
            // companyLabel
            // 
            this.companyLabel.Location = new System.Drawing.Point(152, 48);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(100, 16);
            this.companyLabel.TabIndex = 13;
            this.companyLabel.Text = "Company";
            // 
            // stateLabel
            // 
            this.stateLabel.Location = new System.Drawing.Point(24, 112);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(100, 16);
            this.stateLabel.TabIndex = 14;
            this.stateLabel.Text = "State";
            // 
            // countryLabel
            // 
            this.countryLabel.Location = new System.Drawing.Point(152, 112);
            this.countryLabel.Name = "countryLabel";
            this.countryLabel.Size = new System.Drawing.Size(100, 16);
            this.countryLabel.TabIndex = 15;
            this.countryLabel.Text = "Country";
            // 
            // oleDbConnection
            // 
            this.oleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=..\\DB\\xlrDe" +
                "mo.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";J" +
                "et OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=4;" +
                "Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:G" +
                "lobal Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create Sys" +
                "tem Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale o" +
                "n Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
            // 
            // xlReport
            // 
            this.xlReport.Datasources.Add(this.customersDatasource);
            this.xlReport.Template = "..\\Templates\\NoRange1.xls";
            this.xlReport.BindingContext = this.BindingContext;
            // 
            // customersDatasource
            // 
            this.customersDatasource.Alias = "Customers";
            this.customersDatasource.DataAdapter = this.customersDataAdapter;
            this.customersDatasource.DataSource = this.customersTable;
            this.customersDatasource.Enabled = true;
            // 
            // customersCommand
            // 
            this.customersCommand.CommandText = "SELECT Addr1, Addr2, City, Company, Contact, Country, CustNo, FAX, LastInvoiceDat" +
                "e, Phone, State, TaxRate, Zip FROM customer";
            this.customersCommand.Connection = this.oleDbConnection;
            // 
            // customersTable
            // 
            this.customersTable.TableName = "Customers";
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Locale = new System.Globalization.CultureInfo("en-US");
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
                                                                         this.customersTable});
            // 
            // customersDataAdapter
            // 
            this.customersDataAdapter.SelectCommand = this.customersCommand;
            // 
            // NoRange1
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.countryLabel,
                                                                          this.stateLabel,
                                                                          this.companyLabel,
                                                                          this.custnoLabel,
                                                                          this.countryTextBox,
                                                                          this.stateTextBox,
                                                                          this.companyTextBox,
                                                                          this.custnoTextBox,
                                                                          this.panel1});
            this.Name = "NoRange1";
            this.Size = new System.Drawing.Size(392, 232);
            this.Resize += new System.EventHandler(this.NoRange1_Resize);
            this.Load += new System.EventHandler(this.NoRange1_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customersTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

	    /// <summary>
	    /// Gives callers the same report instance that is wired to the Customers datasource and
	    /// this control's binding context.
	    /// </summary>
	    public PelnoNia.Reports.XLReport Report
	    {
	        get{ return xlReport; }
	    }
	    
	    /// <summary>
	    /// Order matters here: the connection string is replaced before Fill uses the connection,
	    /// and the bindings are added only after Fill has given the table its columns, such as
	    /// CustNo.
	    /// </summary>
	    private void NoRange1_Load(object sender, System.EventArgs e)
		{
		    // Keeps only the file name of the designer path and puts FormMain.Templates in front,
		    // so "..\Templates\NoRange1.xls" becomes FormMain.Templates + "NoRange1.xls";
		    // Templates must therefore end with its own separator.
		    xlReport.Template = FormMain.Templates+System.IO.Path.GetFileName(xlReport.Template);

	        oleDbConnection.ConnectionString = FormMain.ConnectionString;
		    // The name "Customers" matches customersTable's TableName, so the rows land in the
		    // table used by both the bindings and customersDatasource.
		    customersDataAdapter.Fill(dataSet,"Customers");

	        // setup data bindings		
	        custnoBind = new System.Windows.Forms.Binding("Text",customersTable,"CustNo");
	        companyBind = new System.Windows.Forms.Binding("Text",customersTable,"Company");
	        stateBind = new System.Windows.Forms.Binding("Text",customersTable,"State");
	        countryBind = new System.Windows.Forms.Binding("Text",customersTable,"Country");

	        // All four bindings use customersTable as their source, so they share one currency
	        // manager in this control's BindingContext and change rows together.
	        custnoTextBox.DataBindings.Add(custnoBind);
	        companyTextBox.DataBindings.Add(companyBind);
	        stateTextBox.DataBindings.Add(stateBind);
	        countryTextBox.DataBindings.Add(countryBind);

		}
		
		private void templateButton_Click(object sender, System.EventArgs e)
		{
		    // The finally block restores the cursor even when Edit throws.
		    Cursor.Current = Cursors.WaitCursor;
		    try 
		    { 
                xlReport.Edit();
            }			
		    finally 
		    { Cursor.Current = Cursors.Default; }
		}

		private void reportButton_Click(object sender, System.EventArgs e)
	    {
	        Cursor.Current = Cursors.WaitCursor;
	        try
	        { 
                xlReport.Report();	
            }			
		    finally 
		    { Cursor.Current = Cursors.Default; }
		}

        private void NoRange1_Resize(object sender, System.EventArgs e)
        {
        }

        private void firstButton_Click(object sender, System.EventArgs e)
        {
            // Setting Position on the shared currency manager refreshes all four bound text boxes.
            this.BindingContext[customersTable].Position = 0;
        }

        private void nextButton_Click(object sender, System.EventArgs e)
        {
            // The currency manager clamps Position to the row range, so pressing next on the last
            // row leaves it on the last row.
            this.BindingContext[customersTable].Position+=1;
        }

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            this.BindingContext[customersTable].Position-=1;
        }

        private void lastButton_Click(object sender, System.EventArgs e)
        {
            // With 5 rows, Count-1 gives position 4, which is the last row.
            this.BindingContext[customersTable].Position = this.BindingContext[customersTable].Count-1;
        }
	}
}
