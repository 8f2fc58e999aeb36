/*
 * Runs the report demo's main window: on load it reads a templates path and an OLE DB connection
 * string from the application settings, fills two tables from DemoItems and binds them to the
 * Standard and Professional list boxes. Moving the selected row in either list raises its binding
 * manager's PositionChanged, whose handler builds the page named in that row's stSubForm column
 * through ChooseForm and docks it in formContainer, while the read-only text box shows the row's
 * stComment. Switching tabs rebinds that text box and rebuilds the page for the other list. Ctrl+R
 * walks both lists with DebugMode on, so each page's report is also run through BatchReport.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Data.OleDb;
using System.Diagnostics;

namespace PelnoNia.Reports.Demo
{
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		public string CurrentDemo = "";
		/// <summary>
		/// Query for the Standard list: rows whose flPro is zero or more. With the next query, a
		/// row with flPro 0 appears only here, a negative flPro only under Professional, and a
		/// positive one, say 1, in both, since 1 passes both &gt;= 0 and &lt;&gt; 0.
		/// </summary>
		public string standardItemsSelect;
		/// <summary>
		/// Query for the Professional list: every row with a non-zero flPro. Both queries are set
		/// in the constructor and run once, in FormMain_Load.
		/// </summary>
		public string professionalItemsSelect;

		/// <summary>
		/// Set in FormMain_Load; each stays an empty string until then, and the static properties
		/// below return them as they are.
		/// </summary>
		private static string	connectionString = "";
		private static string	templatesPath    = "";
		private static string	databasePath     = "";

		// The pages' strings, from StringsResources.resx.
		public static System.Resources.ResourceManager StringsResources = new System.Resources.ResourceManager("PelnoNia.Reports.Demo.StringsResources", typeof(FormMain).Assembly);

		/// <summary>
		/// The page currently docked in formContainer. ChooseForm disposes it before creating the
		/// next, so at most one page exists at a time; it is null after a failure in ChooseForm.
		/// </summary>
		private System.Windows.Forms.UserControl frmUserControl = null;
		/// <summary>
		/// When true, each position handler also runs the new page's report through BatchReport;
		/// only the Ctrl+R walk sets it.
		/// </summary>
		private bool DebugMode = false;
		private System.Data.DataSet dataSet;
		/// <summary>
		/// Bindings of commentTextBox.Text to the stComment column of one table each; only one is
		/// attached at a time, chosen by the selected tab.
		/// </summary>
		private System.Windows.Forms.Binding standardBind;
		private System.Windows.Forms.Binding professionalBind;
		/// <summary>
		/// Binding managers for the two tables, taken in FormMain_Load; their PositionChanged
		/// events drive the page swaps, and they stay null if loading fails.
		/// </summary>
		private System.Windows.Forms.BindingManagerBase standardManagerBase;
		private System.Windows.Forms.TabPage tabPageSt;
		private System.Windows.Forms.TabPage tabPagePr;
		/// <summary>
		/// Used only while the two tables are filled in FormMain_Load.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection = null;
		private System.Windows.Forms.BindingManagerBase professionalManagerBase;
		private System.Windows.Forms.TabControl chartersTabControl;
		private System.Windows.Forms.Splitter splitterX;
		private System.Windows.Forms.Panel formContainer;
		private System.Windows.Forms.TextBox commentTextBox;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ListBox standardListBox;
		private System.Windows.Forms.ListBox professionalListBox;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls first, then sets the two queries that FormMain_Load runs.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
			standardItemsSelect = "SELECT * FROM DemoItems WHERE (((DemoItems.flPro)>=0)) ORDER BY DemoItems.ID;";
			professionalItemsSelect = "SELECT * FROM DemoItems WHERE (((DemoItems.flPro)<>0)) ORDER BY DemoItems.ID;";
		}

		/// <summary>
		/// Disposes only the designer's component container before the base form's own cleanup.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.chartersTabControl = new System.Windows.Forms.TabControl();
            this.tabPageSt = new System.Windows.Forms.TabPage();
            this.standardListBox = new System.Windows.Forms.ListBox();
            this.tabPagePr = new System.Windows.Forms.TabPage();
            this.professionalListBox = new System.Windows.Forms.ListBox();
            this.splitterX = new System.Windows.Forms.Splitter();
            this.formContainer = new System.Windows.Forms.Panel();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.chartersTabControl.SuspendLayout();
            this.tabPageSt.SuspendLayout();
            this.tabPagePr.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chartersTabControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(307, 510);
            this.panel1.TabIndex = 13;
            // 
            // chartersTabControl
            // 
            this.chartersTabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.chartersTabControl.Controls.Add(this.tabPageSt);
            this.chartersTabControl.Controls.Add(this.tabPagePr);
            this.chartersTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartersTabControl.Name = "chartersTabControl";
            this.chartersTabControl.SelectedIndex = 0;
            this.chartersTabControl.Size = new System.Drawing.Size(307, 510);
            this.chartersTabControl.TabIndex = 8;
            this.chartersTabControl.SelectedIndexChanged += new System.EventHandler(this.chartersTabControl_SelectedIndexChanged);
            // 
            // tabPageSt
            // 
            this.tabPageSt.Controls.Add(this.standardListBox);
            this.tabPageSt.Location = new System.Drawing.Point(4, 25);
            this.tabPageSt.Name = "tabPageSt";
            this.tabPageSt.Size = new System.Drawing.Size(299, 481);
            this.tabPageSt.TabIndex = 0;
            this.tabPageSt.Text = "Standard";
            // 
            // standardListBox
            // 
            this.standardListBox.BackColor = System.Drawing.SystemColors.Window;
            this.standardListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.standardListBox.ColumnWidth = 100;
            this.standardListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.standardListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.standardListBox.HorizontalScrollbar = true;
            this.standardListBox.ItemHeight = 15;
            this.standardListBox.Name = "standardListBox";
            this.standardListBox.Size = new System.Drawing.Size(299, 467);
            this.standardListBox.TabIndex = 10;
            // 
            // tabPagePr
            // 
            this.tabPagePr.Controls.Add(this.professionalListBox);
            this.tabPagePr.Location = new System.Drawing.Point(4, 25);
            this.tabPagePr.Name = "tabPagePr";
            this.tabPagePr.Size = new System.Drawing.Size(299, 481);
            this.tabPagePr.TabIndex = 1;
            this.tabPagePr.Text = "Professional";
            // 
            // professionalListBox
            // 
            this.professionalListBox.BackColor = System.Drawing.SystemColors.Window;
            this.professionalListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.professionalListBox.ColumnWidth = 100;
            this.professionalListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.professionalListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.professionalListBox.HorizontalScrollbar = true;
            this.professionalListBox.ItemHeight = 15;
            this.professionalListBox.Name = "professionalListBox";
            this.professionalListBox.Size = new System.Drawing.Size(299, 481);
            this.professionalListBox.TabIndex = 11;
            // 
            // splitterX
            // 
            this.splitterX.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitterX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitterX.Location = new System.Drawing.Point(307, 0);
            this.splitterX.Name = "splitterX";
            this.splitterX.Size = new System.Drawing.Size(6, 510);
            this.splitterX.TabIndex = 14;
            this.splitterX.TabStop = false;
            this.splitterX.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterX_SplitterMoved);
            // 
            // formContainer
            // 
            this.formContainer.BackColor = System.Drawing.SystemColors.Control;
            this.formContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.formContainer.Location = new System.Drawing.Point(313, 0);
            this.formContainer.Name = "formContainer";
            this.formContainer.Size = new System.Drawing.Size(423, 272);
            this.formContainer.TabIndex = 36;
            // 
            // commentTextBox
            // 
            this.commentTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.commentTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.commentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.ReadOnly = true;
            this.commentTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.commentTextBox.Size = new System.Drawing.Size(423, 174);
            this.commentTextBox.TabIndex = 37;
            this.commentTextBox.Text = "txtComment";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(313, 272);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(423, 6);
            this.splitter1.TabIndex = 38;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(313, 278);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(423, 58);
            this.panel2.TabIndex = 39;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(423, 58);
            this.label1.TabIndex = 0;
            this.label1.Text = "Note! If you have MS Excel 2002 and higher please check the \"Trust access to Visu" +
                "al Basic Project\" checkbox in Tools|Macro|Security|Trusted Sources";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.commentTextBox);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(313, 336);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(423, 174);
            this.panel3.TabIndex = 40;
            // 
            // FormMain
            // 
            this.AccessibleName = "";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 510);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.formContainer);
            this.Controls.Add(this.splitterX);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormMain";
            this.Text = "XL Report.NET Demo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Closed += new System.EventHandler(this.FormMain_Closed);
            this.panel1.ResumeLayout(false);
            this.chartersTabControl.ResumeLayout(false);
            this.tabPageSt.ResumeLayout(false);
            this.tabPagePr.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms needs its UI thread in a single-threaded apartment; Application.Run shows
		/// the form and returns when it closes.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FormMain());
		}

		/// <summary>
		/// The configured connection string, read back from the connection object before it is ever
		/// opened; empty until the form has loaded.
		/// </summary>
		public static string ConnectionString
		{
			get
			{
				return connectionString;
			}
		}

		/// <summary>
		/// The value of the xlReport.Templates setting, empty until FormMain_Load has read it.
		/// </summary>
		public static string Templates
		{
			get
			{
				return templatesPath;
			}
		}

		/// <summary>
		/// The Data Source part of the connection string, empty until the form has loaded.
		/// </summary>
		public static string Database
		{
			get
			{
				return databasePath;
			}
		}

		/// <summary>
		/// Reads settings, loads both item lists, binds them and shows the first page.
		/// AppSettingsReader.GetValue throws when a key is absent from the configuration; that
		/// happens before the try block, so it is not caught here.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			AppSettingsReader appReader = new AppSettingsReader();

			templatesPath = (string)appReader.GetValue("xlReport.Templates", typeof(String));

			oleDbConnection = new OleDbConnection((string)appReader.GetValue("oleDbConnection.ConnectionString", typeof(String)));

			// DataSource is parsed from the connection string, so the connection need not be open
			// yet.
			databasePath = oleDbConnection.DataSource;
			connectionString = oleDbConnection.ConnectionString;

			dataSet = new System.Data.DataSet();
			dataSet.DataSetName = "NewDataSet";
			// With constraints off and the locale fixed to en-US, the tables' string comparisons
			// and sorting do not follow the machine's culture.
			dataSet.EnforceConstraints = false;
			dataSet.Locale = new System.Globalization.CultureInfo("en-US");
			// The tables are created under the names the adapters fill, so Fill adds columns and
			// rows to these tables rather than making new ones.
			dataSet.Tables.Add("DemoItemsStandard");
			dataSet.Tables.Add("DemoItemsProfessional");
			
			OleDbCommand myCommandStandard     = new OleDbCommand(standardItemsSelect, oleDbConnection);
			OleDbDataAdapter myAdapterStandard = new OleDbDataAdapter(myCommandStandard);

			OleDbCommand myCommandProfessional     = new OleDbCommand(professionalItemsSelect, oleDbConnection);
			OleDbDataAdapter myAdapterProfessional = new OleDbDataAdapter(myCommandProfessional);

			try
			{
				// Both fills share one open connection; a failure in Open or either query lands in
				// the catch block.
				oleDbConnection.Open();

				myAdapterStandard.Fill     (dataSet, "DemoItemsStandard");
				myAdapterProfessional.Fill (dataSet, "DemoItemsProfessional");
				// The lists are read: the pages open connections of their own.
				oleDbConnection.Close();
			}
			catch (System.Exception ex)
			{
				// On failure the commands, adapters and connection are released, the error is
				// shown and the form closes; the return skips all binding, so the binding fields
				// stay null.
				myAdapterStandard.Dispose();
				myCommandStandard.Dispose();

				myAdapterProfessional.Dispose();
				myCommandProfessional.Dispose();
				
				oleDbConnection.Close();
				oleDbConnection.Dispose();

				MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}

			// The lists take the tables themselves: Mono's list controls do not follow a
			// "Table.Column" DisplayMember into a DataSet.
			standardListBox.DataSource               = dataSet.Tables["DemoItemsStandard"];
			standardListBox.DisplayMember            = "stText";

			professionalListBox.DataSource           = dataSet.Tables["DemoItemsProfessional"];
			professionalListBox.DisplayMember        = "stText";

			// The list boxes and these bindings use the same table objects, so they resolve to the
			// same binding manager in the form's binding context and the text box follows the row
			// selected in the list.
			standardBind = new Binding   ("Text", dataSet.Tables["DemoItemsStandard"], "stComment");
			professionalBind = new Binding("Text", dataSet.Tables["DemoItemsProfessional"], "stComment");

			// The Standard tab is shown first, so its binding starts attached.
			commentTextBox.DataBindings.Add(standardBind);
			
			standardManagerBase                   = standardListBox.BindingContext[dataSet.Tables["DemoItemsStandard"]];
			standardManagerBase.PositionChanged   += new EventHandler(StandardPosition_Changed);

			professionalManagerBase               = professionalListBox.BindingContext[dataSet.Tables["DemoItemsProfessional"]];
			professionalManagerBase.PositionChanged += new EventHandler(ProfessionalPosition_Changed);		

            // Setting index 0 or position 0 when it is already 0 raises no change event, which is
            // why the handler is called directly at the end.
            chartersTabControl.SelectedIndex = 0;
			
			standardManagerBase.Position = 0;
			// Mono selects the bound row only when the list is shown, so it is selected here.
			standardListBox.SelectedIndex = standardManagerBase.Position;
			standardListBox.Focus();
			StandardPosition_Changed(null, EventArgs.Empty);
		}


		/// <summary>
		/// Shows the page for the current Standard row. A SelectedIndex of -1, as in an empty list,
		/// leaves the previous page in place.
		/// </summary>
		private void StandardPosition_Changed (object sender, System.EventArgs e)
		{
			if (standardListBox.SelectedIndex >= 0)
			{
				// Update repaints the list so the new selection shows before the page, which may
				// take a while, is built.
				standardListBox.Update();
				
				Cursor=Cursors.WaitCursor;

				// ChooseForm replaces frmUserControl and reports its own errors; if it leaves the
				// field null, nothing is shown.
				ChooseForm ((standardManagerBase.Current as DataRowView)["stSubForm"].ToString());
				if (frmUserControl != null)
				{
					try
					{
						// Parenting into formContainer and sizing to it makes the page fill that
						// panel; the resize and splitter handlers keep the size later.
						frmUserControl.Parent = formContainer;
						frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
						frmUserControl.Show();

						if (DebugMode) BatchReport((standardManagerBase.Current as DataRowView)["stSubForm"].ToString());
					}
					catch (System.Exception ex)
					{
						// The cursor is reset here because the return skips the reset below.
						Cursor=Cursors.Default;
						MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				Cursor=Cursors.Default;
			}
		}

		/// <summary>
		/// Same steps as StandardPosition_Changed, driven by the Professional list and its manager.
		/// </summary>
		private void ProfessionalPosition_Changed (object sender, System.EventArgs e)
		{
			if (professionalListBox.SelectedIndex >= 0)
			{
				professionalListBox.Update();
				
				Cursor=Cursors.WaitCursor;

				ChooseForm ((professionalManagerBase.Current as DataRowView)["stSubForm"].ToString());
				if (frmUserControl != null)
				{
					try
					{
						frmUserControl.Parent = formContainer;
						frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
						frmUserControl.Show();

						if (DebugMode) BatchReport((professionalManagerBase.Current as DataRowView)["stSubForm"].ToString());
					}
					catch (System.Exception ex)
					{
						Cursor=Cursors.Default;
						MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				Cursor=Cursors.Default;
			}
		}
		/// <summary>
		/// Runs the report of the page named strFormName by casting the current page to its
		/// concrete type and calling Report on its Report member. It expects frmUserControl to be
		/// the page ChooseForm made for the same name, so a page added there needs a matching case
		/// here if it has a report. Names without a case, such as frmWelcome, frmSummary,
		/// frmGoodBye or a blank name, do nothing.
		/// </summary>
		private void BatchReport(string strFormName)
		{
			try
			{
				// Trim lets padded names match: "frmPivot1 " from the table selects the frmPivot1
				// case.
				switch (strFormName.Trim())
				{
					case "frmQuickStart":
					{
						(frmUserControl as QuickStart).Report.Report();
						return;
					}
					case "frmQuickStart2":
					{
						(frmUserControl as QuickStart2).Report.Report();
						return;
					}
					case "frmNoRange1":
					{
						(frmUserControl as NoRange1).Report.Report();
						return;
					}
					case "frmNoRange2":
					{
						(frmUserControl as NoRange2).Report.Report();
						return;
					}
					case "frmNoRange3":
					{
						(frmUserControl as NoRange3).Report.Report();
						return;
					}
					case "frmNoRange4":
					{
						(frmUserControl as NoRange4).Report.Report();
						return;
					}
					case "frmRange1":
					{
						(frmUserControl as Range1).Report.Report();
						return;
					}
					case "frmRange2":
					{
						(frmUserControl as Range2).Report.Report();
						return;
					}
					case "frmRange3":
					{
						(frmUserControl as Range3).Report.Report();
						return;
					}
					case "frmRange4":
					{
						(frmUserControl as Range4).Report.Report();
						return;
					}
					case "frmListRange1":
					{
						(frmUserControl as ListRange1).Report.Report();
						return;
					}
					case "frmListRange2":
					{
						(frmUserControl as ListRange2).Report.Report();
						return;
					}
					case "frmListRange3":
					{
						(frmUserControl as ListRange3).Report.Report();
						return;
					}
					case "frmListRange4":
					{
						(frmUserControl as ListRange4).Report.Report();
						return;
					}
					case "frmPivot1":
					{
						(frmUserControl as Pivot1).Report.Report();
						return;
					}
					case "frmPivot2":
					{
						(frmUserControl as Pivot2).Report.Report();
						return;
					}
					case "frmPivot3":
					{
						(frmUserControl as Pivot3).Report.Report();
						return;
					}
					case "frmPivot4":
					{
						(frmUserControl as Pivot4).Report.Report();
						return;
					}
					case "frmPivot5":
					{
						(frmUserControl as Pivot5).Report.Report();
						return;
					}
					case "frmExcelMacro1":
					{
						(frmUserControl as ExcelMacro1).Report.Report();
						return;
					}
					case "frmExcelMacro2":
					{
						(frmUserControl as ExcelMacro2).Report.Report();
						return;
					}
					case "frmComplexReport1":
					{
						(frmUserControl as ComplexReport1).Report.Report();
						return;
					}
					case "frmComplexReport2":
					{
						(frmUserControl as ComplexReport2).Report.Report();
						return;
					}
					case "frmComplexReport3":
					{
						(frmUserControl as ComplexReport3).Report.Report();
						return;
					}
					case "frmComplexReport4":
					{
						(frmUserControl as ComplexReport4).Report.Report();
						return;
					}
					case "frmOther1":
					{
						(frmUserControl as Other1).Report.Report();
						return;
					}
					case "frmOther2":
					{
						(frmUserControl as Other2).Report.Report();
						return;
					}
					case "frmOther3":
					{
						(frmUserControl as Other3).Report.Report();
						return;
					}
					case "frmUnboundData1":
					{
						(frmUserControl as UnboundData1).Report.Report();
						return;
					}
					// This page is built by ChooseForm but has no report to run.
					case "frmSerializeData":
					{
						return;
					}
					case "frmUnboundData2":
					{
						(frmUserControl as UnboundData2).Report.Report();
						return;
					}
					case "frmPro01":
					{
						(frmUserControl as Pro01).Report.Report();
						return;
					}
					case "frmPro02":
					{
						(frmUserControl as Pro02).Report.Report();
						return;
					}
					case "frmPro03":
					{
						(frmUserControl as Pro03).Report.Report();
						return;
					}
					case "frmPro04":
					{
						(frmUserControl as Pro04).Report.Report();
						return;
					}
					case "frmPro05":
					{
						(frmUserControl as Pro05).Report.Report();
						return;
					}
					case "frmPro06":
					{
						(frmUserControl as Pro06).Report.Report();
						return;
					}
					case "frmPro07":
					{
						(frmUserControl as Pro07).Report.Report();
						return;
					}
					case "frmPro08":
					{
						(frmUserControl as Pro08).Report.Report();
						return;
					}
					case "frmPro09":
					{
						(frmUserControl as Pro09).Report.Report();
						return;
					}
					case "frmPro10":
					{
						(frmUserControl as Pro10).Report.Report();
						return;
					}
					case "frmPro11":
					{
						(frmUserControl as Pro11).Report.Report();
						return;
					}
					case "frmPro12":
					{
						(frmUserControl as Pro12).Report.Report();
						return;
					}
					case "frmPro13":
					{
						(frmUserControl as Pro13).Report.Report();
						return;
					}
					case "frmPro14":
					{
						(frmUserControl as Pro14).Report.Report();
						return;
					}
					case "frmPro15":
					{
						(frmUserControl as Pro15).Report.Report();
						return;
					}
					case "frmPro16":
					{
						(frmUserControl as Pro16).Report.Report();
						return;
					}
					case "frmPro17":
					{
						(frmUserControl as Pro17).Report.Report();
						return;
					}
					case "frmPro18":
					{
						(frmUserControl as Pro18).Report.Report();
						return;
					}
					case "frmPro19":
					{
						(frmUserControl as Pro19).Report.Report();
						return;
					}
					case "frmPro20":
					{
						(frmUserControl as Pro20).Report.Report();
						return;
					}
					case "frmPro21":
					{
						(frmUserControl as Pro21).Report.Report();
						return;
					}
					case "frmPro22":
					{
						(frmUserControl as Pro22).Report.Report();
						return;
					}
					case "frmProChart":
					{
						(frmUserControl as ProChart).Report.Report();
						return;
					}
					case "frmProMD1":
					{
						(frmUserControl as ProMD1).Report.Report();
						return;
					}
					case "frmProMD2":
					{
						(frmUserControl as ProMD2).Report.Report();
						return;
					}
				}
			}
			catch (System.Exception ex)
			{
				// A failed report, including a cast that finds another page type and yields null,
				// is shown as a message, and a Ctrl+R walk goes on to the next row.
				Cursor=Cursors.Default;
				MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// Disposes the current page and sets frmUserControl to a new page of the type named by
		/// strFormName, without parenting or showing it; the caller does that. A blank name or a
		/// name with no case gets an Empty page.
		/// </summary>
		private void ChooseForm(string strFormName)
		{
			try
			{
				if (frmUserControl != null)
				{
					// The old page leaves the container before disposal, so the container never
					// holds a disposed control.
					if  (formContainer.Controls.Contains(frmUserControl))
						 formContainer.Controls.Remove(frmUserControl);
					frmUserControl.Dispose();
					frmUserControl = null;
				}

				// A name of only spaces counts as blank, as does a DBNull column value, whose
				// ToString gives an empty string.
				if (strFormName.Trim()=="") 
				{
					frmUserControl = new Empty();
					return;
				}
				
				switch (strFormName.Trim())
				{
					case "frmWelcome":
					{
						frmUserControl = new Welcome();
						(frmUserControl as Welcome).CommentControl = commentTextBox;
						return;
					}
					case "frmSummary":
					{
						frmUserControl = new Summary();
						// The summary label takes stText of the current row from the manager of
						// the selected tab, index 0 being Standard.
						if (chartersTabControl.SelectedIndex == 0)
							(frmUserControl as Summary).Label.Text = (standardManagerBase.Current as DataRowView)["stText"].ToString();
						else
							(frmUserControl as Summary).Label.Text =  (professionalManagerBase.Current as DataRowView)["stText"].ToString();
						return;
					}
					case "frmQuickStart":
					{
						frmUserControl = new QuickStart();
						return;
					}
					case "frmQuickStart2":
					{
						frmUserControl = new QuickStart2();
						return;
					}
					case "frmNoRange1":
					{
						frmUserControl = new NoRange1();
						return;
					}
					case "frmNoRange2":
					{
						frmUserControl = new NoRange2();
						return;
					}
					case "frmNoRange3":
					{
						frmUserControl = new NoRange3();
						return;
					}
					case "frmNoRange4":
					{
						frmUserControl = new NoRange4();
						return;
					}
					case "frmRange1":
					{
						frmUserControl = new Range1();
						return;
					}
					case "frmRange2":
					{
						frmUserControl = new Range2();
						return;
					}
					case "frmRange3":
					{
						frmUserControl = new Range3();
						return;
					}
					case "frmRange4":
					{
						frmUserControl = new Range4();
						return;
					}
					case "frmListRange1":
					{
						frmUserControl = new ListRange1();
						return;
					}
					case "frmListRange2":
					{
						frmUserControl = new ListRange2();
						return;
					}
					case "frmListRange3":
					{
						frmUserControl = new ListRange3();
						return;
					}
					case "frmListRange4":
					{
						frmUserControl = new ListRange4();
						return;
					}
					case "frmPivot1":
					{
						frmUserControl = new Pivot1();
						return;
					}
					case "frmPivot2":
					{
						frmUserControl = new Pivot2();
						return;
					}
					case "frmPivot3":
					{
						frmUserControl = new Pivot3();
						return;
					}
					case "frmPivot4":
					{
						frmUserControl = new Pivot4();
						return;
					}
					case "frmPivot5":
					{
						frmUserControl = new Pivot5();
						return;
					}
					case "frmExcelMacro1":
					{
						frmUserControl = new ExcelMacro1();
						return;
					}
					case "frmExcelMacro2":
					{
						frmUserControl = new ExcelMacro2();
						return;
					}
					case "frmComplexReport1":
					{
						frmUserControl = new ComplexReport1();
						return;
					}
					case "frmComplexReport2":
					{
						frmUserControl = new ComplexReport2();
						return;
					}
					case "frmComplexReport3":
					{
						frmUserControl = new ComplexReport3();
						return;
					}
					case "frmComplexReport4":
					{
						frmUserControl = new ComplexReport4();
						return;
					}
					case "frmOther1":
					{
						frmUserControl = new Other1();
						return;
					}
					case "frmOther2":
					{
						frmUserControl = new Other2();
						return;
					}
					case "frmOther3":
					{
						frmUserControl = new Other3();
						return;
					}
					case "frmUnboundData1":
					{
						frmUserControl = new UnboundData1();
						return;
					}
					case "frmSerializeData":
					{
						frmUserControl = new SerializeData();
						return;
					}
					case "frmUnboundData2":
					{
						frmUserControl = new UnboundData2();
						return;
					}
					case "frmGoodBye":
					{
						frmUserControl = new GoodBye();
						return;
					}
					case "frmPro01":
					{
						frmUserControl = new Pro01();
						return;
					}
					case "frmPro02":
					{
						frmUserControl = new Pro02();
						return;
					}
					case "frmPro03":
					{
						frmUserControl = new Pro03();
						return;
					}
					case "frmPro04":
					{
						frmUserControl = new Pro04();
						return;
					}
					case "frmPro05":
					{
						frmUserControl = new Pro05();
						return;
					}
					case "frmPro06":
					{
						frmUserControl = new Pro06();
						return;
					}
					case "frmPro07":
					{
						frmUserControl = new Pro07();
						return;
					}
					case "frmPro08":
					{
						frmUserControl = new Pro08();
						return;
					}
					case "frmPro09":
					{
						frmUserControl = new Pro09();
						return;
					}
					case "frmPro10":
					{
						frmUserControl = new Pro10();
						return;
					}
					case "frmPro11":
					{
						frmUserControl = new Pro11();
						return;
					}
					case "frmPro12":
					{
						frmUserControl = new Pro12();
						return;
					}
					case "frmPro13":
					{
						frmUserControl = new Pro13();
						return;
					}
					case "frmPro14":
					{
						frmUserControl = new Pro14();
						return;
					}
					case "frmPro15":
					{
						frmUserControl = new Pro15();
						return;
					}
					case "frmPro16":
					{
						frmUserControl = new Pro16();
						return;
					}
					case "frmPro17":
					{
						frmUserControl = new Pro17();
						return;
					}
					case "frmPro18":
					{
						frmUserControl = new Pro18();
						return;
					}
					case "frmPro19":
					{
						frmUserControl = new Pro19();
						return;
					}
					case "frmPro20":
					{
						frmUserControl = new Pro20();
						return;
					}
					case "frmPro21":
					{
						frmUserControl = new Pro21();
						return;
					}
					case "frmPro22":
					{
						frmUserControl = new Pro22();
						return;
					}
					case "frmProChart":
					{
						frmUserControl = new ProChart();
						return;
					}
					case "frmProMD1":
					{
						frmUserControl = new ProMD1();
						return;
					}
					case "frmProMD2":
					{
						frmUserControl = new ProMD2();
						return;
					}
				}
				// Reached only when no case returned, so an unknown name still yields a page for
				// the caller to show.
				frmUserControl = new Empty();
			}
			catch (System.Exception ex)
			{
				// If a constructor throws, frmUserControl stays null, the old page being already
				// disposed, and the caller shows nothing.
				Cursor=Cursors.Default;
				MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// Closing the main window ends Application.Run in Main.
		/// </summary>
		public void Exit()
		{
			Close();
		}

		/// <summary>
		/// Wired to Closed in InitializeComponent; it does nothing.
		/// </summary>
		private void FormMain_Closed(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Hands strURL to the shell, which opens it with the program registered for it, such as a
		/// browser for a web address. The using block disposes only the Process object; the started
		/// program keeps running.
		/// </summary>
		public static void OpenBrowser(string strURL)
		{
			using (Process process  = new Process())
			{
				process.StartInfo.FileName = strURL;
				process.StartInfo.UseShellExecute = true;
				process.StartInfo.RedirectStandardOutput = false;
				process.Start();
			}
		}

		private void FormMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+R, read from KeyCode: Mono's KeyValue also carries the modifier bits. KeyPreview
			// lets the form see the key before the focused list box does.
			if (e.Control==true && e.KeyCode ==Keys.R)
			{
				try
				{
					// With DebugMode on, every position change below builds a page and runs its
					// report.
					DebugMode = true;

					Cursor=Cursors.WaitCursor;
					// Selecting the Standard tab rebinds the text box and builds the page for its
					// current row.
					chartersTabControl.SelectedIndex=0;

					standardManagerBase.Position=0;

					// Steps the position forward once per row: with Count 3 it asks for 1, 2 and
					// 3, and each step that moves the position raises PositionChanged.
					for (int i = 0; i < standardManagerBase.Count;i++) standardManagerBase.Position+=1;
					// Going back to the first row raises one more change when the position moved.
					standardManagerBase.Position=0;
				
					// The same walk over the Professional list, then back to the Standard tab.
					chartersTabControl.SelectedIndex=1;

					professionalManagerBase.Position=0;

					for (int i = 0; i < professionalManagerBase.Count;i++) professionalManagerBase.Position+=1;
					professionalManagerBase.Position=0;

					chartersTabControl.SelectedIndex=0;
					Cursor=Cursors.Default;

					DebugMode = false;
				}
				catch (System.Exception ex)
				{
					Cursor=Cursors.Default;
					MessageBox.Show(ex.Message, "XL Report Demo", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
		}

		/// <summary>
		/// Clear comes before Add because a control property holds only one binding, and adding a
		/// second one for Text throws. The position handler is called directly since a tab switch
		/// leaves both managers' positions unchanged and raises no PositionChanged.
		/// </summary>
		private void chartersTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (chartersTabControl.SelectedIndex==0) 
			{
				commentTextBox.DataBindings.Clear();
				commentTextBox.DataBindings.Add(standardBind);				
				standardListBox.Focus();
				StandardPosition_Changed (null, EventArgs.Empty);
			}
			else
			{
				commentTextBox.DataBindings.Clear();
				commentTextBox.DataBindings.Add(professionalBind);				
				professionalListBox.Focus();
				ProfessionalPosition_Changed (null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Keeps the page filling formContainer at its current size.
		/// </summary>
		private void formContainer_Resize(object sender, System.EventArgs e)
		{
			if (frmUserControl !=null) frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
		}

		/// <summary>
		/// Resizing the form can change formContainer's width through docking, so the page is
		/// resized to match.
		/// </summary>
		private void FormMain_Resize(object sender, System.EventArgs e)
		{
			if (frmUserControl !=null) frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
		}

		/// <summary>
		/// Moving this splitter changes formContainer's height.
		/// </summary>
		private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			if (frmUserControl !=null) frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
		}

		/// <summary>
		/// Moving this splitter changes the width of the right-hand side, formContainer included.
		/// </summary>
		private void splitterX_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			if (frmUserControl !=null) frmUserControl.SetBounds(0,0,formContainer.Width, formContainer.Height);
		}
	}
}
