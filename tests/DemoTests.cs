/*
 * Drives the demo's FormMain and its pages through xUnit, reaching private fields, methods and
 * click handlers by reflection in the way the form itself uses them. Each test gets a freshly
 * shown form, run from the test assembly's base directory, and a temporary folder for report
 * books. It also gets two MessageBoxCloser objects whose Texts the tests assert on. A typical test
 * chooses a page through ChooseForm, points its XLReport's ReportBookName into the temporary
 * folder, and invokes the Report handler. It then parses the saved text book with Sheet and Column
 * and compares it with the page's own DataSet. Dispose restores the working directory and deletes
 * the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoNia.Reports.Demo;
using Xunit;

namespace PelnoNia.Reports.Tests
{
	/// <summary>
	/// The demo program run through its own classes: FormMain with its lists, the pages it
	/// chooses, and their Report buttons. The demo reads app.config of this project (the demo's
	/// settings with the database script and templates copied beside the tests) and runs from the
	/// program's folder, as a user starts it.
	/// </summary>
	public class DemoTests : IDisposable
	{
		/// <summary>
		/// Only instance non-public members match these flags; a wrong name makes GetField or
		/// GetMethod return null, so the following GetValue or Invoke throws NullReferenceException
		/// instead of a clear assertion.
		/// </summary>
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		private readonly string startFolder;
		private readonly string folder;
		private readonly MessageBoxCloser demoBoxes;
		private readonly MessageBoxCloser reportBoxes;
		private readonly FormMain main;

		public DemoTests()
		{
			// The starting directory is kept so Dispose can put it back; switching to the base
			// directory makes relative paths resolve against the folder holding the test assembly
			// and the files copied beside it.
			startFolder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			// A GUID-named folder per test instance keeps books of repeated or parallel runs
			// apart.
			folder = Path.Combine(Path.GetTempPath(), "DemoTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);

			// Both closers are created before the form is built and shown, so its Load already
			// runs with them in place.
			demoBoxes = new MessageBoxCloser("XL Report Demo");
			reportBoxes = new MessageBoxCloser();
			// Load reads app.config and the demo list, and shows the first row's page.
			main = new FormMain();
			main.Show();
		}

		public void Dispose()
		{
			// Teardown runs in reverse of construction: form, closers, working directory, and the
			// folder last, which Directory.Delete with true removes together with every book saved
			// in it.
			main.Close();
			main.Dispose();
			demoBoxes.Dispose();
			reportBoxes.Dispose();
			Environment.CurrentDirectory = startFolder;
			Directory.Delete(folder, true);
		}

		#region helpers

		/// <summary>
		/// GetField on the runtime type does not return private fields declared on a base class, so
		/// the name must belong to the object's own class.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Private).GetValue(owner);
		}

		private static void Call(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, Private).Invoke(owner, args);
		}

		private static void Click(Control page, string handler)
		{
			// The page is passed as sender with EventArgs.Empty, so a handler that reads its
			// sender sees the page rather than a button.
			Call(page, handler, page, EventArgs.Empty);
		}

		/// <summary>
		/// The rows of one of FormMain's lists.
		/// </summary>
		private DataRowView[] Rows(string listBox)
		{
			// The cast requires the list box to be bound to rows of a DataView or DataTable; any
			// other item type throws InvalidCastException.
			return Field<ListBox>(main, listBox).Items.Cast<DataRowView>().ToArray();
		}

		private static string SubForm(DataRowView row)
		{
			// Trimming keeps padding stored in the column out of the name comparisons and the
			// Substring(3) type lookups.
			return row["stSubForm"].ToString().Trim();
		}

		/// <summary>
		/// Shows the page of a row as FormMain does when the row is selected.
		/// </summary>
		private UserControl Choose(string subForm)
		{
			// Parenting the page into formContainer gives it the form's BindingContext, which the
			// CurrencyManager lookups and grid checks in the tests depend on.
			Call(main, "ChooseForm", subForm);
			UserControl page = Field<UserControl>(main, "frmUserControl");
			page.Parent = Field<Panel>(main, "formContainer");
			page.Show();
			return page;
		}

		private static XLReport ReportOf(Control page)
		{
			// GetProperty sees only public properties; a page without a public Report gives null,
			// which the tests use to skip report checks.
			PropertyInfo property = page.GetType().GetProperty("Report");
			return property == null ? null : (XLReport)property.GetValue(page);
		}

		/// <summary>
		/// The table a datasource reports from, following the relations its DataMember names.
		/// </summary>
		private static DataTable TableOf(XLRDatasource source)
		{
			// A DataSet source is walked by its dotted DataMember: the first part names a table,
			// each later part a relation. For example, "Customers.ordersRelation.itemsRelation"
			// goes from Customers to the child table of ordersRelation, then to the child table of
			// itemsRelation. Any other source type throws on the cast.
			if (source.DataSource is DataTable)
				return (DataTable)source.DataSource;
			DataSet set = (DataSet)source.DataSource;
			string[] path = source.DataMember.Split('.');
			DataTable table = set.Tables[path[0]];
			foreach (string relation in path.Skip(1))
				table = set.Relations[relation].ChildTable;
			return table;
		}

		/// <summary>
		/// One "[sheet]" block of a report saved by the engine stand-in.
		/// </summary>
		private static string Sheet(string book, string name)
		{
			// The header must be "[name]" directly followed by a newline. The search for a newline
			// followed by "[" starts after the header and finds the next sheet. For a book "[A]",
			// "x", "[B]", "y", the name A yields "[A]" plus "x"; the last sheet runs to the end.
			int start = book.IndexOf("[" + name + "]" + Environment.NewLine, StringComparison.Ordinal);
			Assert.True(start >= 0, "no sheet " + name);
			int end = book.IndexOf(Environment.NewLine + "[", start + 1, StringComparison.Ordinal);
			return end < 0 ? book.Substring(start) : book.Substring(start, end - start);
		}

		/// <summary>
		/// A column of a datasource's range in a saved report: its value in each data row, or, on a
		/// master's row (">Orders ..."), that line as it is.
		/// </summary>
		private static string[] Column(string book, string alias, string column)
		{
			// Empty lines are dropped first. A range opens with "#alias" and a tab, the next line
			// holds the tab-separated column names, and its rows follow until a line starting with
			// "#" or "[". A column missing from the header gives index -1, and indexing then
			// throws IndexOutOfRangeException.
			string[] lines = book.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			int start = Array.FindIndex(lines, line => line.StartsWith("#" + alias + "\t", StringComparison.Ordinal));
			Assert.True(start >= 0, "no range " + alias);
			int index = Array.IndexOf(lines[start + 1].Split('\t'), column);
			return lines.Skip(start + 2).TakeWhile(line => !line.StartsWith("#") && !line.StartsWith("["))
				.Select(line => line.StartsWith(">") ? line : line.Split('\t')[index]).ToArray();
		}

		/// <summary>
		/// Checks that each item of a saved report's Items range stands under its own order's row,
		/// and counts the items.
		/// </summary>
		private static int ItemsUnderTheirOrders(string book)
		{
			// order holds the latest Orders master line plus a trailing tab, and each item's
			// OrderNo, wrapped in tabs, must occur in it. For example, the line ">Orders", "1003",
			// "1560" (tab-separated) lets item "1003" match "\t1003\t". Other master lines leave
			// order unchanged; an item before any Orders line fails against null.
			string order = null;
			int count = 0;
			foreach (string value in Column(book, "Items", "OrderNo"))
				if (value.StartsWith(">Orders\t", StringComparison.Ordinal))
					order = value + "\t";
				else if (!value.StartsWith(">"))
				{
					Assert.Contains("\t" + value + "\t", order);
					count++;
				}
			return count;
		}

		#endregion

		[Fact]
		public void FormMainSplitsTheDemoListIntoStandardAndProfessional()
		{
			DataRowView[] standard = Rows("standardListBox");
			DataRowView[] professional = Rows("professionalListBox");

			// These bounds let a row with a positive flPro sit in both lists; the sub-form names
			// below pin down which page falls on which side, with frmWelcome required in both.
			Assert.All(standard, row => Assert.True(Convert.ToInt32(row["flPro"]) >= 0));
			Assert.All(professional, row => Assert.True(Convert.ToInt32(row["flPro"]) != 0));
			Assert.Contains("frmQuickStart", standard.Select(SubForm));
			Assert.DoesNotContain("frmQuickStart", professional.Select(SubForm));
			Assert.Contains("frmPro01", professional.Select(SubForm));
			Assert.DoesNotContain("frmPro01", standard.Select(SubForm));
			Assert.Contains("frmWelcome", standard.Select(SubForm));
			Assert.Contains("frmWelcome", professional.Select(SubForm));
			// The first row's page is shown at start.
			Assert.IsType<Welcome>(Field<UserControl>(main, "frmUserControl"));
			Assert.Empty(demoBoxes.Texts);
		}

		[Fact]
		public void EveryPageIsCreatedWithItsDataFilled()
		{
			// Distinct keeps a sub-form listed in both lists from being created and checked twice.
			foreach (string subForm in Rows("standardListBox").Concat(Rows("professionalListBox")).Select(SubForm).Distinct())
			{
				UserControl page = Choose(subForm);
				// Substring(3) drops the three-character prefix, so frmQuickStart must yield a
				// page of class QuickStart.
				Assert.Equal(subForm.Substring(3), page.GetType().Name);

				XLReport report = ReportOf(page);
				if (report != null)
				{
					// Its own template; Quick start in code shares Quick start's.
					Assert.StartsWith(Path.GetFileNameWithoutExtension(report.Template), page.GetType().Name);
					foreach (XLRDatasource source in report.Datasources)
						Assert.True(TableOf(source).Rows.Count > 0, subForm + ": " + source.Alias + " is empty");
				}
				// Find also searches nested controls. Grids without a DataSource are skipped, and
				// a bound grid's list must expose an ItemsTotal column.
				foreach (DataGrid grid in page.Controls.Find("ordersDataGrid", true))
					if (grid.DataSource != null)
						Assert.True(page.BindingContext[grid.DataSource, grid.DataMember].GetItemProperties().Find("ItemsTotal", false) != null, subForm + ": the orders grid shows no orders");
			}
			Assert.Empty(demoBoxes.Texts);
		}

		// Quick start in code picks its orders by a filter on the form's view.
		[Theory]
		[InlineData("frmQuickStart", "customerComboBox")]
		[InlineData("frmQuickStart2", "customersComboBox")]
		public void QuickStartReportsThePickedCustomerAndTheOrdersItsGridShows(string subForm, string comboBox)
		{
			UserControl page = Choose(subForm);
			ComboBox combo = Field<ComboBox>(page, comboBox);
			// The customer is picked by exact text, after which the grid's CurrencyManager list
			// must hold exactly three orders, all with CustNo 1560.
			Assert.Equal(12, combo.Items.Count);
			combo.SelectedIndex = combo.FindStringExact("Blue Reef Outfitters");
			DataGrid grid = Field<DataGrid>(page, "ordersDataGrid");
			IList shown = ((CurrencyManager)page.BindingContext[grid.DataSource, grid.DataMember]).List;
			Assert.Equal(new[] { "1560", "1560", "1560" }, shown.Cast<DataRowView>().Select(order => order["CustNo"].ToString()));

			// Redirecting ReportBookName into the test folder lets Column read the book back, and
			// lets Dispose delete it.
			string book = Path.Combine(folder, subForm + ".txt");
			ReportOf(page).ReportBookName = book;
			Click(page, "reportButton_Click");

			string text = File.ReadAllText(book);
			// The Customers range must hold only the picked company, and the Orders range only the
			// orders the grid shows.
			Assert.Equal(new[] { "Blue Reef Outfitters" }, Column(text, "Customers", "Company"));
			Assert.Equal(new[] { "1560", "1560", "1560" }, Column(text, "Orders", "CustNo"));
			Assert.Empty(reportBoxes.Texts);
		}

		[Fact]
		public void ComplexReport4WritesEachCustomerWithItsOwnOrdersAndEachOrderWithItsOwnItems()
		{
			UserControl page = Choose("frmComplexReport4");
			// A later customer and order are shown; the report is still of every customer.
			ComboBox combo = Field<ComboBox>(page, "customerComboBox");
			combo.SelectedIndex = combo.FindStringExact("Blue Reef Outfitters");
			// Position 2 moves to the third order. The per-customer checks below show the report
			// ignores the form's current positions.
			Field<CurrencyManager>(page, "ordersManager").Position = 2;
			string book = Path.Combine(folder, "ComplexReport4.txt");
			ReportOf(page).ReportBookName = book;

			Click(page, "reportButton_Click");

			string text = File.ReadAllText(book);
			DataSet data = Field<DataSet>(page, "dataSet");
			DataRow[] orders = data.Tables["Orders"].Select();
			// Each customer's sheet is found by Company and must contain an Orders master line for
			// every one of its own orders and for no other customer's.
			foreach (DataRow customer in data.Tables["Customers"].Rows)
			{
				string sheet = Sheet(text, customer["Company"].ToString());
				foreach (DataRow order in orders)
				{
					string line = ">Orders\t" + order["OrderNo"] + "\t";
					if (order["CustNo"].Equals(customer["CustNo"]))
						Assert.Contains(line, sheet);
					else
						Assert.DoesNotContain(line, sheet);
				}
				// The expected count holds the items whose OrderNo belongs to an order of this
				// customer, found with one Select filter per item. The unquoted filter values
				// assume numeric CustNo and OrderNo.
				Assert.Equal(data.Tables["Items"].Select().Count(item => data.Tables["Orders"].Select("CustNo = " + customer["CustNo"] + " AND OrderNo = " + item["OrderNo"]).Length > 0),
					ItemsUnderTheirOrders(sheet));
			}
			Assert.Empty(reportBoxes.Texts);
		}

		[Fact]
		public void ComplexReport1GivesEachCustomerASheet()
		{
			UserControl page = Choose("frmComplexReport1");
			string book = Path.Combine(folder, "ComplexReport1.txt");
			ReportOf(page).ReportBookName = book;

			Click(page, "reportButton_Click");

			string text = File.ReadAllText(book);
			DataRowCollection customers = Field<DataTable>(page, "customersTable").Rows;
			// Sheets are named Sheet1, Sheet2 and so on in customersTable's row order, each
			// holding exactly one Company.
			for (int i = 0; i < customers.Count; i++)
				Assert.Equal(new[] { customers[i]["Company"].ToString() }, Column(Sheet(text, "Sheet" + (i + 1)), "Customers", "Company"));
			Assert.Empty(reportBoxes.Texts);
		}

		[Fact]
		public void MasterDetail1ShowsAndReportsEachOrdersItemsWithALaterCustomerPicked()
		{
			UserControl page = Choose("frmProMD1");
			// Index 3 picks the fourth customer and Position 2 its third order. The items grid
			// must then show only that order's items, while the book still covers every customer.
			Field<ComboBox>(page, "customerComboBox").SelectedIndex = 3;
			DataGrid ordersGrid = Field<DataGrid>(page, "ordersDataGrid");
			CurrencyManager orders = (CurrencyManager)page.BindingContext[ordersGrid.DataSource, ordersGrid.DataMember];
			orders.Position = 2;
			DataGrid itemsGrid = Field<DataGrid>(page, "itemsDataGrid");
			IList items = ((CurrencyManager)page.BindingContext[itemsGrid.DataSource, itemsGrid.DataMember]).List;
			Assert.NotEmpty(items);
			Assert.All(items.Cast<DataRowView>(), item => Assert.Equal(((DataRowView)orders.Current)["OrderNo"], item["OrderNo"]));

			string book = Path.Combine(folder, "ProMD1.txt");
			ReportOf(page).ReportBookName = book;
			Click(page, "reportButton_Click");

			DataTable customers = Field<DataTable>(page, "customersTable");
			// The expected total is the number of items reached from every customer through
			// ordersRelation and then itemsRelation.
			Assert.Equal(customers.Select().SelectMany(customer => customer.GetChildRows("ordersRelation")).Sum(order => order.GetChildRows("itemsRelation").Length),
				ItemsUnderTheirOrders(File.ReadAllText(book)));
			Assert.Empty(reportBoxes.Texts);
		}

		[Fact]
		public void CtrlRRunsEveryPagesReportWithoutAnErrorBox()
		{
			// The concatenation is not made distinct, so a page in both lists is counted twice and
			// Ctrl+R must save one book per list row. A sub-form with no matching class makes
			// GetType return null and throws.
			int reports = Rows("standardListBox").Concat(Rows("professionalListBox"))
				.Count(row => typeof(FormMain).Assembly.GetType("PelnoNia.Reports.Demo." + SubForm(row).Substring(3)).GetProperty("Report") != null);

			// Console output is captured to read where each book was saved; the finally restores
			// it even when the handler throws.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Call(main, "FormMain_KeyDown", main, new KeyEventArgs(Keys.Control | Keys.R));
			}
			finally
			{
				Console.SetOut(console);
			}

			const string saved = "XL Report stand-in: report saved to ";
			// Each saved book is announced by a line with this prefix followed by its path. The
			// paths are collected and the files deleted, since their names were not redirected to
			// the test folder.
			string[] books = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None)
				.Where(line => line.StartsWith(saved, StringComparison.Ordinal))
				.Select(line => line.Substring(saved.Length)).ToArray();
			foreach (string book in books)
				File.Delete(book);

			Assert.Empty(reportBoxes.Texts);
			Assert.Empty(demoBoxes.Texts);
			Assert.Equal(reports, books.Length);
		}

		[Fact]
		public void SerializeDataReportsWhatUnboundData1Saved()
		{
			UserControl unbound = Choose("frmUnboundData1");
			Click(unbound, "serializeButton_Click");

			// The XML files are expected beside the database named by FormMain.Database, whose
			// relative path resolves against the working directory set in the constructor.
			string db = Path.GetDirectoryName(Path.GetFullPath(FormMain.Database));
			string dataset = Path.Combine(db, "dataset.xml");
			string xlreport = Path.Combine(db, "xlreport.xml");
			Assert.True(File.Exists(dataset));
			Assert.True(File.Exists(xlreport));
			Assert.Equal(new[] { "The serialization is completed. Look a demo Deserialize report." }, demoBoxes.Texts);

			UserControl serialize = Choose("frmSerializeData");
			// Deserialize has to run before the report, and the book name is set on the xlReport
			// field in between. The XML files are deleted before any assertion, so a failure
			// leaves none behind.
			Click(serialize, "deserializeButton_Click");
			string book = Path.Combine(folder, "SerializeData.txt");
			Field<XLReport>(serialize, "xlReport").ReportBookName = book;
			Click(serialize, "reportButton_Click");
			File.Delete(dataset);
			File.Delete(xlreport);

			string text = File.ReadAllText(book);
			DataSet data = Field<DataSet>(serialize, "dataSet");
			Assert.Contains("StartDate = ", text);
			// The report is of the customer the page shows, with its orders.
			DataRow shown = ((DataRowView)serialize.BindingContext[data.Tables["Customers"]].Current).Row;
			Assert.Equal(new[] { shown["Company"].ToString() }, Column(text, "Customers", "Company"));
			// The Orders range must list exactly the shown customer's orders through
			// ordersRelation, in row order.
			Assert.Equal(shown.GetChildRows("ordersRelation").Select(order => order["OrderNo"].ToString()), Column(text, "Orders", "OrderNo"));
			Assert.Empty(reportBoxes.Texts);
		}

		[Fact]
		public void NoRange3HandsTheChosenExportModeToTheReport()
		{
			UserControl page = Choose("frmNoRange3");
			XLReport report = ReportOf(page);
			report.ReportBookName = Path.Combine(folder, "NoRange3.txt");

			// The Report handler must copy the checked mode into DataExportMode, and the book
			// records it. The second run writes to the same ReportBookName again.
			Field<RadioButton>(page, "modeCSV").Checked = true;
			Click(page, "reportButton_Click");
			Assert.Equal(DataExportModeConstants.xlrExportCSV, report.DataExportMode);
			Assert.Contains("; data export mode: xlrExportCSV" + Environment.NewLine, File.ReadAllText(report.ReportBookName));

			Field<RadioButton>(page, "modeVariant").Checked = true;
			Click(page, "reportButton_Click");
			Assert.Equal(DataExportModeConstants.xlrExportVariant, report.DataExportMode);

			Assert.True(File.Exists(report.ReportBookName));
			Assert.Empty(reportBoxes.Texts);
		}
	}
}
