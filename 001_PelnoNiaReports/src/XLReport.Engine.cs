using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

namespace PelnoNia.Reports
{
	public sealed partial class XLReport
	{
		/// <summary>
		/// Creates the engine object with this component's settings, datasources and parameters.
		/// clones gets one CurrencyManager per engine datasource, in the order they were added,
		/// each over a copy of the datasource's data and on the form's position, so the engine
		/// never moves the form's own bindings. The copies are kept in arrayClones until ClearClones.
		/// </summary>
		private object CreateXLReportObject(ref ArrayList clones)
		{
			axlr.XLReportClass report = new axlr.XLReportClass();

			report.ActiveSheet = activeSheet;
			// The two enumerations list the same modes in the same order.
			report.DataExportMode = (axlr.DataExportModeConstants)dataExportMode;
			report.Debug = debug;
			report.DisplayAlerts = displayAlerts;
			report.ExcelInstance = (axlr.ExcelInstanceConstants)excelInstance;
			report.MacroAfter = macroAfter;
			report.MacroBefore = macroBefore;
			report.MultisheetColumnName = multisheetColumnName;
			report.ReportBookName = reportBookName;
			report.SaveClipboard = saveClipboard;
			report.IsExcelHost = isexcelHost;

			// The component's own context, else the active form's, else a new one.
			BindingContext context = bindingContext;
			if (context == null && Form.ActiveForm != null)
				context = Form.ActiveForm.BindingContext;
			if (context == null)
				context = new BindingContext();

			foreach (XLRDatasource ds in xlDatasources)
			{
				if (!ds.Enabled)
					continue;

				string master = "";
				if (ds.MasterSource is XLRDatasource)
					master = (ds.MasterSource as XLRDatasource).Alias;

				axlr.XLRDatasource engineSource = report.Datasources.Add(ds.Alias, ds.Range, ds.MacroBefore, ds.MacroAfter, master);
				if (ds == multisheetSource)
					report.MultisheetSource = engineSource;

				ds.CurrencyManager = (CurrencyManager)context[CloneSource(ds.DataSource), ds.DataMember];
				// The engine walks a master from its first row, where a new copy's manager stands.
				ds.MasterTimeBookmark = ds.CurrencyManager.Position;
				// The copy then starts on the row the form shows, so the report is of that row. A list
				// the form does not show gets no manager of the form's made for it.
				if (context.Contains(ds.DataSource, ds.DataMember))
				{
					CurrencyManager shown = (CurrencyManager)context[ds.DataSource, ds.DataMember];
					// The copy's view also keeps the form's filter, so it holds the rows the form shows.
					if (shown.List is DataView && ds.CurrencyManager.List is DataView)
						(ds.CurrencyManager.List as DataView).RowFilter = (shown.List as DataView).RowFilter;
					ds.CurrencyManager.Position = shown.Position;
				}
				clones.Add(ds.CurrencyManager);
			}

			foreach (XLRParameter p in xlParameters)
				report.Parameters.Add(p.ParameterName, p.Value);

			report.AfterMasterMoveNext += new axlr.IXLReportEvents_AfterMasterMoveNextEventHandler(OnAfterMasterMoveNext);

			return report;
		}

		/// <summary>
		/// Returns the copy of a DataSet or DataTable, copying each original once per run. A table
		/// of a DataSet is taken from the copy of the whole DataSet, so that relation members
		/// such as "Customers.ordersRelation" still resolve.
		/// </summary>
		private object CloneSource(object source)
		{
			DataTable table = source as DataTable;
			object original = (table != null && table.DataSet != null) ? table.DataSet : source;

			int index = clonedSources.IndexOf(original);
			if (index < 0)
			{
				if (original is DataSet)
					arrayClones.Add((original as DataSet).Copy());
				else if (original is DataTable)
					arrayClones.Add((original as DataTable).Copy());
				else
					arrayClones.Add(original);
				clonedSources.Add(original);
				index = arrayClones.Count - 1;
			}

			if (table != null && table.DataSet != null)
				return (arrayClones[index] as DataSet).Tables[table.TableName];
			return arrayClones[index];
		}
	}
}
