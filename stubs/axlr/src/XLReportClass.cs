// Stand-in for the report engine's COM server and for Excel (see shared PLAN, "What cannot run
// here"). Mono has no COM, so the component's `new axlr.XLReportClass()` lands here instead of on
// the [ComImport] class of 002_axlr. Only the members the component calls are declared, with the
// interop's names and signatures. The class does the engine's plain work on the data it is handed
// (it walks the CurrencyManagers, moves masters and raises AfterMasterMoveNext) and saves the
// workbook as a text file (format: TextWorkbook.cs). Excel's formatting, formulas and macros are
// not rebuilt: a macro is only named on the console.
namespace axlr
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class XLReportClass
	{
		private readonly EngineDatasources datasources = new EngineDatasources();
		private readonly EngineParameters parameters = new EngineParameters();

		public XLReportClass()
		{
			Template = "";
			ActiveSheet = "";
			MacroAfter = "";
			MacroBefore = "";
			MultisheetColumnName = "";
			ReportBookName = "";
			DataExportMode = DataExportModeConstants.xlrExportDDE;
			DisplayAlerts = true;
			ExcelInstance = ExcelInstanceConstants.xlrRunningOrNew;
		}

		#region settings

		public virtual string Template { get; set; }
		public virtual string ActiveSheet { get; set; }
		public virtual DataExportModeConstants DataExportMode { get; set; }
		public virtual bool Debug { get; set; }
		public virtual bool DisplayAlerts { get; set; }
		public virtual ExcelInstanceConstants ExcelInstance { get; set; }
		public virtual string MacroAfter { get; set; }
		public virtual string MacroBefore { get; set; }
		public virtual string MultisheetColumnName { get; set; }
		/// <summary>
		/// One of the datasources Datasources.Add returned; each of its rows gets a sheet.
		/// </summary>
		public virtual XLRDatasource MultisheetSource { get; set; }
		public virtual string ReportBookName { get; set; }
		public virtual bool SaveClipboard { get; set; }
		public virtual bool IsExcelHost { get; set; }

		/// <summary>
		/// The datasources, in the order Report's Datasets array follows.
		/// </summary>
		public virtual IXLRDatasources Datasources
		{
			get { return datasources; }
		}

		public virtual IXLRParameters Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// Raised after a master moves to its next row, before that row's details are written.
		/// </summary>
		public virtual event IXLReportEvents_AfterMasterMoveNextEventHandler AfterMasterMoveNext;

		#endregion

		#region methods

		/// <summary>
		/// Makes a new workbook from the template and saves it to ReportBookName, or to a new file
		/// in the temp folder. Datasets: an object[] with the CurrencyManager of the i-th datasource
		/// added at index i.
		/// </summary>
		public virtual void Report([Optional] object Datasets)
		{
			string fileName = (ReportBookName ?? "").Trim();
			Save(Build(Datasets), fileName != "" ? fileName : NewTempFileName());
		}

		/// <summary>
		/// The same report, written into the workbook file WorkbookName (its content is replaced).
		/// </summary>
		public virtual void ReportTo(string WorkbookName, [Optional] object Datasets)
		{
			string fileName = (WorkbookName ?? "").Trim();
			if (fileName == "")
				throw new ArgumentException("The workbook name is empty.");
			Save(Build(Datasets), fileName);
		}

		/// <summary>
		/// With a workbook file name, as ReportTo; without a workbook, as Report. An open Excel
		/// workbook object cannot be used, as there is no Excel here.
		/// </summary>
		public virtual void Report2([Optional] object Workbook, [Optional] object Datasets, [Optional] object ExcelApp)
		{
			if (ExcelApp != null && !(ExcelApp is Missing))
				Console.WriteLine("XL Report stand-in: no Excel here, the given Excel application is not used.");

			string fileName = Workbook as string;
			if (Workbook == null || Workbook is Missing || (fileName != null && fileName.Trim() == ""))
				Report(Datasets);
			else if (fileName != null)
				ReportTo(fileName, Datasets);
			else
				throw new NotSupportedException("The stand-in report engine takes a workbook file name; an open Excel workbook ("
					+ Workbook.GetType().FullName + ") needs Excel.");
		}

		/// <summary>
		/// Names the template Excel would open for editing.
		/// </summary>
		public virtual void Edit()
		{
			string template = (Template ?? "").Trim();
			if (template == "")
				Console.WriteLine("XL Report stand-in: Excel would open a new workbook for editing ({0}).", ExcelInstance);
			else
				Console.WriteLine("XL Report stand-in: Excel would open the template '{0}' for editing ({1}).", Path.GetFullPath(template), ExcelInstance);
		}

		#endregion

		#region the report

		/// <summary>
		/// One run: the datasources as added, their CurrencyManagers, their masters' indexes.
		/// </summary>
		private sealed class Run
		{
			internal List<EngineDatasource> Sources;
			internal CurrencyManager[] Managers;
			internal int[] Masters;
			internal int Multisheet = -1;
			internal int MultisheetRow = -1;
			/// <summary>
			/// The multisheet source's masters, top first, with their positions at the start.
			/// </summary>
			internal List<int> MultisheetMasters = new List<int>();
			internal Dictionary<int, int> StartPositions = new Dictionary<int, int>();
			internal TextWorkbook Book;

			/// <summary>
			/// Puts the multisheet source on the sheet's row, with its masters back where they
			/// started, so that it lists the same rows for every sheet; false when that row is gone.
			/// </summary>
			internal bool PlaceMultisheet()
			{
				foreach (int m in MultisheetMasters)
					Move(Managers[m], StartPositions[m]);
				CurrencyManager sheets = Managers[Multisheet];
				if (MultisheetRow >= sheets.Count)
					return false;
				Move(sheets, MultisheetRow);
				return true;
			}
		}

		private TextWorkbook Build(object datasets)
		{
			Run run = new Run();
			run.Sources = datasources.Items;
			run.Managers = Managers(datasets, run.Sources.Count);
			run.Masters = Masters(run.Sources);

			if (MultisheetSource != null)
			{
				run.Multisheet = run.Sources.IndexOf(MultisheetSource as EngineDatasource);
				if (run.Multisheet < 0)
					throw new ArgumentException("MultisheetSource is not a datasource of this report.");
			}

			run.Book = new TextWorkbook(Template, DataExportMode);
			RunMacro(MacroBefore, "before the report");

			if (run.Multisheet < 0)
			{
				string sheet = (ActiveSheet ?? "").Trim();
				WriteSheet(run, run.Book.AddSheet(sheet != "" ? sheet : "Sheet1"));
			}
			else
			{
				CurrencyManager sheets = run.Managers[run.Multisheet];
				PropertyDescriptor column = SheetColumn(sheets, run.Sources[run.Multisheet].Name);
				for (int m = run.Masters[run.Multisheet]; m >= 0; m = run.Masters[m])
				{
					run.MultisheetMasters.Insert(0, m);
					run.StartPositions[m] = run.Managers[m].Position;
				}

				// The sheets are the multisheet source's rows in view at the start.
				int count = sheets.Count;
				if (count == 0)
				{
					// No rows, no sheets of data: the workbook keeps one sheet with the parameters.
					run.Book.AddSheet((ActiveSheet ?? "").Trim());
					WriteParameters(run.Book);
				}
				for (int row = 0; row < count; row++)
				{
					run.MultisheetRow = row;
					if (!run.PlaceMultisheet())
						break;
					string name = column != null
						? TextWorkbook.Format(column.GetValue(sheets.List[row]))
						: "Sheet" + (row + 1).ToString(CultureInfo.InvariantCulture);
					WriteSheet(run, run.Book.AddSheet(name));
				}
			}

			RunMacro(MacroAfter, "after the report");
			return run.Book;
		}

		private void Save(TextWorkbook book, string fileName)
		{
			string path = book.Save(fileName);
			Console.WriteLine("XL Report stand-in: report saved to {0}", path);
		}

		private static string NewTempFileName()
		{
			string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
			string path = Path.Combine(Path.GetTempPath(), "XLReport-" + stamp + ".txt");
			for (int n = 2; File.Exists(path); n++)
				path = Path.Combine(Path.GetTempPath(), "XLReport-" + stamp + "-" + n.ToString(CultureInfo.InvariantCulture) + ".txt");
			return path;
		}

		private static CurrencyManager[] Managers(object datasets, int count)
		{
			object[] array = datasets as object[];
			if (array == null)
			{
				if (count == 0 && (datasets == null || datasets is Missing))
					array = new object[0];
				else
					throw new ArgumentException("Datasets must be an array with one CurrencyManager per datasource.");
			}
			if (array.Length != count)
				throw new ArgumentException("Datasets holds " + array.Length.ToString(CultureInfo.InvariantCulture)
					+ " items for " + count.ToString(CultureInfo.InvariantCulture) + " datasources.");

			CurrencyManager[] managers = new CurrencyManager[count];
			for (int i = 0; i < count; i++)
			{
				managers[i] = array[i] as CurrencyManager;
				if (managers[i] == null)
					throw new ArgumentException("Datasets[" + i.ToString(CultureInfo.InvariantCulture) + "] is not a CurrencyManager.");
			}
			return managers;
		}

		/// <summary>
		/// The index of each datasource's master (-1 for none); a master must be a datasource of
		/// this report, and masters may not go round in a circle.
		/// </summary>
		private static int[] Masters(List<EngineDatasource> sources)
		{
			int[] masters = new int[sources.Count];
			for (int i = 0; i < sources.Count; i++)
			{
				masters[i] = -1;
				string name = sources[i].MasterSourceName;
				if (name == "")
					continue;
				masters[i] = sources.FindIndex(s => s.Name == name);
				if (masters[i] < 0)
					throw new ArgumentException("The master '" + name + "' of the datasource '" + sources[i].Name + "' is not a datasource of this report.");
			}
			for (int i = 0; i < sources.Count; i++)
			{
				int steps = 0;
				for (int m = masters[i]; m >= 0; m = masters[m])
					if (++steps > sources.Count)
						throw new ArgumentException("The masters of the datasource '" + sources[i].Name + "' go round in a circle.");
			}
			return masters;
		}

		private PropertyDescriptor SheetColumn(CurrencyManager sheets, string alias)
		{
			string name = (MultisheetColumnName ?? "").Trim();
			if (name == "")
				return null;
			PropertyDescriptor column = sheets.GetItemProperties().Find(name, true);
			if (column == null)
				throw new ArgumentException("The multisheet source '" + alias + "' has no column '" + name + "'.");
			return column;
		}

		private void WriteParameters(TextWorkbook book)
		{
			foreach (KeyValuePair<string, object> p in parameters.Items)
				book.Parameter(p.Key, p.Value);
		}

		private void WriteSheet(Run run, string sheet)
		{
			WriteParameters(run.Book);

			for (int i = 0; i < run.Sources.Count; i++)
			{
				EngineDatasource ds = run.Sources[i];
				CurrencyManager manager = run.Managers[i];
				PropertyDescriptor[] columns = Columns(manager);

				RunMacro(ds.MacroBefore, "before the range of '" + ds.Name + "' on sheet '" + sheet + "'");
				run.Book.BeginRange(ds.Name, ds.Range, ds.MasterSourceName);
				run.Book.Row(Array.ConvertAll(columns, c => (object)c.Name));

				if (i == run.Multisheet)
				{
					// The multisheet source shows its own row on its sheet.
					if (run.PlaceMultisheet())
						run.Book.Row(Values(manager.List[run.MultisheetRow], columns));
				}
				else
				{
					// The masters from the top down; on a multisheet the multisheet source is the
					// top master of every chain, held at the sheet's row.
					List<int> chain = new List<int>();
					for (int m = run.Masters[i]; m >= 0; m = run.Masters[m])
						chain.Insert(0, m);
					if (run.Multisheet >= 0 && (chain.Count == 0 || chain[0] != run.Multisheet))
						chain.Insert(0, run.Multisheet);

					if (chain.Count == 0)
						WriteRows(run.Book, ds, manager, columns);
					else
						WriteUnderMasters(run, chain, 0, i, columns);
				}

				RunMacro(ds.MacroAfter, "after the range of '" + ds.Name + "' on sheet '" + sheet + "'");
			}
		}

		/// <summary>
		/// Moves chain[level] row by row, raising AfterMasterMoveNext after each move, and writes
		/// the detail's rows in view under the innermost master's row.
		/// </summary>
		private void WriteUnderMasters(Run run, List<int> chain, int level, int detail, PropertyDescriptor[] detailColumns)
		{
			int master = chain[level];
			int next = level + 1 < chain.Count ? chain[level + 1] : detail;
			CurrencyManager manager = run.Managers[master];
			PropertyDescriptor[] columns = Columns(manager);

			int first = 0, last = manager.Count - 1;
			if (master == run.Multisheet)
			{
				if (!run.PlaceMultisheet())
					return;
				first = last = run.MultisheetRow;
			}

			for (int row = first; row <= last; row++)
			{
				Move(manager, row);
				RaiseAfterMasterMoveNext(run.Sources[master], run.Sources[next]);

				if (master != run.Multisheet && row < manager.Count)
					run.Book.MasterRow(run.Sources[master].Name, Values(manager.List[row], columns));

				if (next == detail)
					WriteRows(run.Book, run.Sources[detail], run.Managers[detail], detailColumns);
				else
					WriteUnderMasters(run, chain, level + 1, detail, detailColumns);
			}
		}

		/// <summary>
		/// Moves a master. Under Mono, moving a master whose relation detail has a relation detail
		/// of its own (Customers, "Customers.ordersRelation", "Customers.ordersRelation.itemsRelation")
		/// throws from inside the WinForms binding code: the middle manager takes its new rows but
		/// is left without a position, and the innermost one keeps its old rows. Both are mended
		/// as the walk moves the middle manager to its rows next, so the throw is let go here.
		/// </summary>
		private static void Move(CurrencyManager manager, int row)
		{
			try
			{
				manager.Position = row;
			}
			catch (IndexOutOfRangeException)
			{
			}
		}

		private void RaiseAfterMasterMoveNext(EngineDatasource master, EngineDatasource detail)
		{
			IXLReportEvents_AfterMasterMoveNextEventHandler handler = AfterMasterMoveNext;
			if (handler != null)
			{
				object param = null;
				handler(master, detail, ref param);
			}
		}

		/// <summary>
		/// A datasource with a Range lists its rows in view; one without fills a template's single
		/// cells, so it gives its current row only.
		/// </summary>
		private static void WriteRows(TextWorkbook book, EngineDatasource ds, CurrencyManager manager, PropertyDescriptor[] columns)
		{
			IList list = manager.List;
			if (ds.Range.Trim() == "")
			{
				if (manager.Position >= 0 && manager.Position < list.Count)
					book.Row(Values(list[manager.Position], columns));
				return;
			}
			for (int row = 0; row < list.Count; row++)
				book.Row(Values(list[row], columns));
		}

		/// <summary>
		/// The columns of a list's items; child lists (such as a DataView's relations) are no
		/// columns.
		/// </summary>
		private static PropertyDescriptor[] Columns(CurrencyManager manager)
		{
			List<PropertyDescriptor> columns = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor p in manager.GetItemProperties())
				if (!typeof(IList).IsAssignableFrom(p.PropertyType))
					columns.Add(p);
			return columns.ToArray();
		}

		private static object[] Values(object item, PropertyDescriptor[] columns)
		{
			return Array.ConvertAll(columns, c => c.GetValue(item));
		}

		private static void RunMacro(string macro, string when)
		{
			if (!string.IsNullOrEmpty(macro) && macro.Trim() != "")
				Console.WriteLine("XL Report stand-in: Excel would run the macro '{0}' {1}.", macro.Trim(), when);
		}

		#endregion
	}
}
