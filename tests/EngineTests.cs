/*
 * Runs XLReport end to end against a report engine that saves workbooks as plain text, so each
 * test can read the result back and compare it line by line. Each test instance gets its own
 * temporary folder holding an empty template and the path of the book to save, plus a
 * BindingContext that plays the form; Dispose removes the folder. A test builds datasources over
 * the small Shop data set and runs a report call through Run, which captures console output and
 * closes and checks any message boxes. Sheets and OnlySheet then split the saved file into sheets
 * for comparison with expected blocks such as AllCustomers and OrdersByCustomer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelnoNia.Reports.Tests
{
	/// <summary>
	/// XLReport making reports the way a form does, with the report engine of stubs/axlr in place
	/// of the COM server and Excel: it saves the workbook as text, one "[sheet]" block per sheet
	/// (format: stubs/axlr/src/TextWorkbook.cs).
	/// </summary>
	public class EngineTests : IDisposable
	{
		private readonly string folder;
		private readonly string template;
		private readonly string book;
		/// <summary>
		/// Stands for the form's bindings: every report is built on it, and tests read managers
		/// from it to check that the report leaves their position and filter as they were.
		/// </summary>
		private readonly BindingContext form = new BindingContext();

		public EngineTests()
		{
			// The "N" format gives 32 hex digits without dashes, so each test instance has a
			// folder of its own.
			folder = Path.Combine(Path.GetTempPath(), "EngineTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			template = Path.Combine(folder, "Template.xls");
			// An empty file is enough for the report's check that the template exists.
			File.WriteAllText(template, "");
			book = Path.Combine(folder, "Report.txt");
		}

		public void Dispose()
		{
			// Recursive, so it also removes the book and any workbooks a test wrote here; the one
			// report saved to the temp folder itself is deleted by its test.
			Directory.Delete(folder, true);
		}

		#region helpers

		/// <summary>
		/// Customers 1 Acme, 2 Beta, 3 Gamma; Orders 10 and 12 of Acme, 11 and 13 of Beta; Items
		/// 10/1, 10/2, 11/1, 12/1. Gamma has no orders, order 13 no items.
		/// </summary>
		private static DataSet Shop(bool relations)
		{
			DataSet set = new DataSet("Shop");
			DataTable customers = set.Tables.Add("Customers");
			customers.Columns.Add("CustNo", typeof(int));
			customers.Columns.Add("Company", typeof(string));
			customers.Rows.Add(1, "Acme");
			customers.Rows.Add(2, "Beta");
			customers.Rows.Add(3, "Gamma");

			DataTable orders = set.Tables.Add("Orders");
			orders.Columns.Add("OrderNo", typeof(int));
			orders.Columns.Add("CustNo", typeof(int));
			orders.Rows.Add(10, 1);
			orders.Rows.Add(11, 2);
			orders.Rows.Add(12, 1);
			orders.Rows.Add(13, 2);

			DataTable items = set.Tables.Add("Items");
			items.Columns.Add("OrderNo", typeof(int));
			items.Columns.Add("ItemNo", typeof(int));
			items.Rows.Add(10, 1);
			items.Rows.Add(10, 2);
			items.Rows.Add(11, 1);
			items.Rows.Add(12, 1);

			if (relations)
			{
				set.Relations.Add("ordersRelation", customers.Columns["CustNo"], orders.Columns["CustNo"]);
				set.Relations.Add("itemsRelation", orders.Columns["OrderNo"], items.Columns["OrderNo"]);
			}
			return set;
		}

		/// <summary>
		/// With the defaults, the source has no data member, no range and no master.
		/// </summary>
		private static XLRDatasource Source(string alias, object dataSource, string dataMember = "", string range = "", XLRDatasource master = null)
		{
			XLRDatasource ds = new XLRDatasource();
			ds.Alias = alias;
			ds.DataSource = dataSource;
			ds.DataMember = dataMember;
			ds.Range = range;
			ds.MasterSource = master;
			return ds;
		}

		/// <summary>
		/// A report on the form's bindings, with an existing template, saving to the test's book.
		/// </summary>
		private XLReport NewReport(params XLRDatasource[] sources)
		{
			XLReport report = new XLReport(form);
			report.Template = template;
			report.ReportBookName = book;
			// The sources keep this order, and the saved sheet shows their blocks in the same
			// order.
			report.Datasources.AddRange(sources);
			return report;
		}

		/// <summary>
		/// The sheets of a saved workbook, in order, each with its lines.
		/// </summary>
		private static List<KeyValuePair<string, string[]>> Sheets(string file)
		{
			// A block starts at a line of the form "[name]"; the lines up to the next header
			// belong to it.
			List<KeyValuePair<string, string[]>> sheets = new List<KeyValuePair<string, string[]>>();
			string name = null;
			List<string> lines = null;
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					// Closes the previous sheet before starting the next one; the last sheet is
					// closed after the loop.
					if (name != null)
						sheets.Add(new KeyValuePair<string, string[]>(name, lines.ToArray()));
					// Drops the brackets: "[Sheet1]" gives "Sheet1".
					name = line.Substring(1, line.Length - 2);
					lines = new List<string>();
				}
				else if (name != null)
					lines.Add(line);
				else
					Assert.StartsWith(";", line);
			}
			if (name != null)
				sheets.Add(new KeyValuePair<string, string[]>(name, lines.ToArray()));
			return sheets;
		}

		private static string[] OnlySheet(string file, string name)
		{
			List<KeyValuePair<string, string[]>> sheets = Sheets(file);
			// Fails unless the file holds exactly one sheet with the given name.
			Assert.Single(sheets);
			Assert.Equal(name, sheets[0].Key);
			return sheets[0].Value;
		}

		/// <summary>
		/// Runs a call of the report the way a user meets it: the message boxes it shows are
		/// closed, and must be exactly the given ones (so a failing report fails the test instead
		/// of waiting on its box); returns what it printed.
		/// </summary>
		private static string Run(Action action, params string[] messages)
		{
			// Console output is redirected so the text the report prints can be returned, and the
			// finally restores the old writer even when an assertion fails.
			TextWriter old = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				using (MessageBoxCloser closer = new MessageBoxCloser())
				{
					action();
					// Checked while the closer still runs; the texts must match in number and
					// order, so no messages means any box fails the test.
					Assert.Equal(messages, closer.Texts);
				}
			}
			finally
			{
				Console.SetOut(old);
			}
			return writer.ToString();
		}

		private static string NotFound(string file)
		{
			// Built from the full path, as the message the report shows for a missing file.
			return "'" + Path.GetFullPath(file) + "' - file not found.";
		}

		/// <summary>
		/// The demo's handler (ComplexReport4): each detail is filtered to the master's row.
		/// </summary>
		private static void FilterDetail(MasterDetailEventArgs sources)
		{
			// A master aliased "Orders" has Items as detail, joined on OrderNo; any other master
			// is Customers with Orders joined on CustNo. For master row Acme the detail view gets
			// RowFilter "CustNo = 1".
			string key = sources.Master.Alias == "Orders" ? "OrderNo" : "CustNo";
			(sources.DetailCurrencyManager.List as DataView).RowFilter =
				key + " = " + (sources.MasterCurrencyManager.Current as DataRowView)[key].ToString();
		}

		/// <summary>
		/// A source's block: a "#" line with alias and range, the column names, then one
		/// tab-separated line per row.
		/// </summary>
		private static readonly string[] AllCustomers =
		{
			"#Customers\trange=CustomersRange",
			"CustNo\tCompany",
			"1\tAcme",
			"2\tBeta",
			"3\tGamma",
		};

		/// <summary>
		/// A detail block adds its master's alias; each "&gt;Customers" line marks a master row,
		/// followed by that row's details. Gamma gets a marker and no rows.
		/// </summary>
		private static readonly string[] OrdersByCustomer =
		{
			"#Orders\trange=OrdersRange\tmaster=Customers",
			"OrderNo\tCustNo",
			">Customers\t1\tAcme",
			"10\t1",
			"12\t1",
			">Customers\t2\tBeta",
			"11\t2",
			"13\t2",
			">Customers\t3\tGamma",
		};

		#endregion

		[Fact]
		public void ReportWritesTheRowsTheFormShowsOfAFlatDatasourceAndLeavesTheFormsBindingsAlone()
		{
			DataSet set = Shop(false);
			DataTable customers = set.Tables["Customers"];
			// For a DataTable the manager's list is a DataView, so setting its RowFilter filters
			// what the form shows.
			CurrencyManager onScreen = (CurrencyManager)form[customers];
			(onScreen.List as DataView).RowFilter = "CustNo > 1";
			// Position 1 of the filtered view is Gamma.
			onScreen.Position = 1;

			XLReport report = NewReport(Source("Customers", customers, range: "CustomersRange"));
			report.ActiveSheet = "List";
			report.MacroBefore = "Prepare";
			// Expects no message box; the console must name the saved book and the macro.
			string console = Run(report.Report);

			// The copy keeps the form's filter.
			string[] shown = { "#Customers\trange=CustomersRange", "CustNo\tCompany", "2\tBeta", "3\tGamma" };
			Assert.Equal(shown, OnlySheet(book, "List"));
			Assert.Contains("report saved to " + book, console);
			Assert.Contains("'Prepare'", console);

			// The report worked on a copy, emptied afterwards; the form's own view is untouched.
			Assert.Equal(1, onScreen.Position);
			Assert.Equal("CustNo > 1", (onScreen.List as DataView).RowFilter);
			Assert.Equal(3, customers.Rows.Count);

			// Without ReportBookName the workbook goes to a new file in the temp folder.
			report.ReportBookName = "";
			report.ActiveSheet = "";
			console = Run(report.Report);
			// Takes the path after "report saved to " on the single line that has it.
			string saved = console.Split('\n').Single(l => l.Contains("report saved to ")).Split(new[] { "report saved to " }, StringSplitOptions.None)[1].Trim();
			try
			{
				// GetTempPath ends with a separator and GetDirectoryName does not, hence the
				// TrimEnd.
				Assert.Equal(Path.GetFullPath(Path.GetTempPath()).TrimEnd(Path.DirectorySeparatorChar), Path.GetDirectoryName(saved));
				// With ActiveSheet empty, the sheet is named "Sheet1".
				Assert.Equal(shown, OnlySheet(saved, "Sheet1"));
			}
			finally
			{
				File.Delete(saved);
			}
		}

		[Fact]
		public void RelationMembersPutEachMastersOwnRowsUnderItWithoutRaisingTheEvent()
		{
			DataSet set = Shop(true);
			CurrencyManager onScreen = (CurrencyManager)form[set, "Customers"];
			CurrencyManager ordersOnScreen = (CurrencyManager)form[set, "Customers.ordersRelation"];
			onScreen.Position = 1;
			// Beta is current on the form, and its second order, 13, is current in its orders.
			ordersOnScreen.Position = 1;

			XLRDatasource customers = Source("Customers", set, "Customers", "CustomersRange");
			XLRDatasource orders = Source("Orders", set, "Customers.ordersRelation", "OrdersRange", customers);
			XLRDatasource items = Source("Items", set, "Customers.ordersRelation.itemsRelation", "ItemsRange", orders);
			XLReport report = NewReport(customers, orders, items);
			int raised = 0;
			// Counts raisings; relation members need no handler, so the count must stay 0.
			report.AfterMasterMoveNext += (sender, sources) => raised++;

			Run(report.Report);

			Assert.Equal(AllCustomers.Concat(OrdersByCustomer).Concat(new[]
			{
				"#Items\trange=ItemsRange\tmaster=Orders",
				"OrderNo\tItemNo",
				">Customers\t1\tAcme",
				">Orders\t10\t1", "10\t1", "10\t2",
				">Orders\t12\t1", "12\t1",
				">Customers\t2\tBeta",
				">Orders\t11\t2", "11\t1",
				">Orders\t13\t2",
				">Customers\t3\tGamma",
			}), OnlySheet(book, "Sheet1"));
			Assert.Equal(0, raised);
			Assert.Equal(1, onScreen.Position);
			// The form's order list still follows Beta after the run, holding orders 11 and 13.
			Assert.Equal(new[] { 11, 13 }, ordersOnScreen.List.Cast<DataRowView>().Select(r => (int)r["OrderNo"]));
			// The report made no manager of the form's for the items, under which Mono's would throw here.
			onScreen.Position = 2;
		}

		[Fact]
		public void WithoutARelationTheHandlerFiltersEachMastersDetailsAndTheCopiesAreEmptiedAfterEveryRun()
		{
			DataSet set = Shop(false);
			XLRDatasource customers = Source("Customers", set.Tables["Customers"], range: "CustomersRange");
			XLRDatasource orders = Source("Orders", set.Tables["Orders"], range: "OrdersRange", master: customers);
			XLReport report = NewReport(customers, orders);

			List<string> masters = new List<string>();
			DataTable copy = null;
			bool fail = false;
			report.AfterMasterMoveNext += (sender, sources) =>
			{
				Assert.Same(report, sender);
				Assert.Same(customers, sources.Master);
				Assert.Same(orders, sources.Detail);
				masters.Add((string)(sources.MasterCurrencyManager.Current as DataRowView)["Company"]);
				// Keeps the detail's table so the test can check, after the run, that it was a
				// copy and was emptied.
				copy = (sources.DetailCurrencyManager.List as DataView).Table;
				if (fail)
					throw new InvalidOperationException("The handler failed.");
				FilterDetail(sources);
			};

			Run(report.Report);

			// Raised once per customer in row order, Gamma included though it has no orders.
			Assert.Equal(new[] { "Acme", "Beta", "Gamma" }, masters);
			Assert.Equal(AllCustomers.Concat(OrdersByCustomer), OnlySheet(book, "Sheet1"));
			Assert.NotSame(set.Tables["Orders"], copy);
			Assert.Equal(0, copy.Rows.Count);
			Assert.Equal(4, set.Tables["Orders"].Rows.Count);
			// The handler filtered the copy's view, so the source table's default view keeps no
			// filter.
			Assert.Equal("", set.Tables["Orders"].DefaultView.RowFilter);

			// A run that fails shows the error, writes nothing and still empties its copies.
			File.Delete(book);
			fail = true;
			// Cleared so the check below sees the copy of the failing run, not the one of the
			// previous run.
			copy = null;
			// The handler's exception message must be the one box shown.
			Run(report.Report, "The handler failed.");
			Assert.False(File.Exists(book));
			Assert.Equal(0, copy.Rows.Count);
			Assert.Equal(4, set.Tables["Orders"].Rows.Count);
		}

		[Fact]
		public void MultisheetSourceGivesOneSheetPerRowNamedFromItsColumn()
		{
			// As the demo's ComplexReport4: Customers make the sheets, Orders are filtered by the
			// handler for each sheet, Items follow Orders.
			DataSet set = Shop(false);
			// No range here, so its block header reads "range=" and each sheet carries just that
			// sheet's customer.
			XLRDatasource customers = Source("Customers", set.Tables["Customers"]);
			XLRDatasource orders = Source("Orders", set.Tables["Orders"], range: "OrdersRange");
			XLRDatasource items = Source("Items", set.Tables["Items"], range: "ItemsRange", master: orders);
			XLReport report = NewReport(customers, orders, items);
			report.MultisheetSource = customers;
			report.MultisheetColumnName = "Company";
			// Orders have no master, yet they are filtered per sheet by the handler; Items follow
			// Orders through FilterDetail's OrderNo branch.
			report.AfterMasterMoveNext += (sender, sources) => FilterDetail(sources);

			Run(report.Report);

			List<KeyValuePair<string, string[]>> sheets = Sheets(book);
			// One sheet per customer row, named from Company.
			Assert.Equal(new[] { "Acme", "Beta", "Gamma" }, sheets.Select(s => s.Key));
			Assert.Equal(new[]
			{
				"#Customers\trange=", "CustNo\tCompany", "1\tAcme",
				"#Orders\trange=OrdersRange", "OrderNo\tCustNo", "10\t1", "12\t1",
				"#Items\trange=ItemsRange\tmaster=Orders", "OrderNo\tItemNo",
				">Orders\t10\t1", "10\t1", "10\t2",
				">Orders\t12\t1", "12\t1",
			}, sheets[0].Value);
			Assert.Equal(new[]
			{
				"#Customers\trange=", "CustNo\tCompany", "2\tBeta",
				"#Orders\trange=OrdersRange", "OrderNo\tCustNo", "11\t2", "13\t2",
				"#Items\trange=ItemsRange\tmaster=Orders", "OrderNo\tItemNo",
				">Orders\t11\t2", "11\t1",
				">Orders\t13\t2",
			}, sheets[1].Value);
			// Gamma's sheet keeps the Orders and Items headers with no rows.
			Assert.Equal(new[]
			{
				"#Customers\trange=", "CustNo\tCompany", "3\tGamma",
				"#Orders\trange=OrdersRange", "OrderNo\tCustNo",
				"#Items\trange=ItemsRange\tmaster=Orders", "OrderNo\tItemNo",
			}, sheets[2].Value);
		}

		[Fact]
		public void ParametersAreWrittenWithTheirValues()
		{
			XLReport report = NewReport(Source("Customers", Shop(false).Tables["Customers"], range: "CustomersRange"));
			// Add returns the parameter, which is then set up in place.
			XLRParameter title = report.Parameters.Add(new XLRParameter());
			title.ParameterName = "Title";
			title.Value = "Customers";
			XLRParameter rate = report.Parameters.Add(new XLRParameter());
			rate.ParameterName = "Rate";
			rate.Type = ParamTypes.xlrDouble;
			rate.Value = 1.5;

			Run(report.Report);

			// Parameters come first, in the order added, as "name = value" lines, with the double
			// written as 1.5.
			Assert.Equal(new[] { "Title = Customers", "Rate = 1.5" }.Concat(AllCustomers), OnlySheet(book, "Sheet1"));
		}

		[Fact]
		public void WorkbookReceivesTheReportAndAMissingOneIsReported()
		{
			DataTable customers = Shop(false).Tables["Customers"];
			XLReport report = NewReport(Source("Customers", customers, range: "CustomersRange"));
			// With no book name, the report goes into Workbook.
			report.ReportBookName = "";
			string workbook = Path.Combine(folder, "Existing.xls");
			File.WriteAllText(workbook, "old content");
			report.Workbook = workbook;

			Run(report.Report);

			// OnlySheet also proves "old content" is gone, since Sheets rejects any line before
			// the first header unless it starts with ";".
			Assert.Equal(AllCustomers, OnlySheet(workbook, "Sheet1"));

			string missing = Path.Combine(folder, "Missing.xls");
			report.Workbook = missing;
			report.ReportBookName = book;
			// A missing workbook gives one not-found box and creates neither that file nor the
			// book.
			Run(report.Report, NotFound(missing));
			Assert.False(File.Exists(missing));
			Assert.False(File.Exists(book));

			// The refused run dropped its copies, so the next report sees the data as it is now.
			customers.Rows.Add(4, "Delta");
			report.Workbook = workbook;
			Run(report.Report);
			Assert.Contains("4\tDelta", OnlySheet(workbook, "Sheet1"));
		}

		[Fact]
		public void Report2WritesIntoTheNamedWorkbookAndABlankNameMakesNoReport()
		{
			XLReport report = NewReport(Source("Customers", Shop(false).Tables["Customers"], range: "CustomersRange"));
			string workbook = Path.Combine(folder, "Existing.xls");
			File.WriteAllText(workbook, "old content");

			// The named workbook gets the report; the second argument is passed as null.
			Run(() => report.Report2(workbook, null));

			Assert.Equal(AllCustomers, OnlySheet(workbook, "Sheet1"));

			// A blank name prints nothing, shows no box and saves no book.
			Assert.Equal("", Run(() => report.Report2("  ", null)));
			Assert.False(File.Exists(book));
		}

		[Fact]
		public void EditOpensAnExistingTemplateAndReportsAMissingOne()
		{
			XLReport report = new XLReport(form);
			report.Template = template;
			string console = Run(report.Edit);
			// Edit prints the template path in quotes.
			Assert.Contains("'" + template + "'", console);

			string missing = Path.Combine(folder, "Missing.xls");
			report.Template = missing;
			// For a missing template, Edit prints nothing and shows the not-found box.
			Assert.Equal("", Run(report.Edit, NotFound(missing)));
		}

		[Fact]
		public void ReportNeedsDatasourcesAndAnExistingTemplateAndLeavesDisabledDatasourcesOut()
		{
			XLReport empty = NewReport();
			XLRDatasource orders = Source("Orders", Shop(false).Tables["Orders"], range: "OrdersRange");
			XLReport noTemplate = NewReport(orders);
			// A blank template counts as empty, not as a missing file.
			noTemplate.Template = " ";
			string missing = Path.Combine(folder, "Missing.xls");
			XLReport missingTemplate = NewReport(Source("Orders", Shop(false).Tables["Orders"]));
			missingTemplate.Template = missing;
			Run(empty.Report, "The Datasources collection is empty.");
			Run(noTemplate.Report, "The Template property is empty.");
			Run(missingTemplate.Report, NotFound(missing));
			// None of the three refused reports saved a book.
			Assert.False(File.Exists(book));

			// A disabled source is left out: the saved sheet holds only the customers.
			orders.Enabled = false;
			XLReport report = NewReport(Source("Customers", Shop(false).Tables["Customers"], range: "CustomersRange"), orders);
			Run(report.Report);
			Assert.Equal(AllCustomers, OnlySheet(book, "Sheet1"));
		}
	}
}
