// Stand-in for the report engine's COM server (see shared PLAN): its datasource and parameter
// collections. The interfaces carry the interop's names and members (the component calls
// IXLRDatasources.Add, IXLRParameters.Add and reads IXLRDatasource.Name); the classes behind them
// are this stand-in's own and only remember what was added, in order.
namespace axlr
{
	using System.Collections.Generic;

	/// <summary>
	/// A datasource of the engine; Name is the alias the ranges and the events use.
	/// </summary>
	public interface IXLRDatasource
	{
		string Name { get; }
	}

	/// <summary>
	/// The datasource type the engine hands out (from IXLRDatasources.Add and in its events).
	/// </summary>
	public interface XLRDatasource : IXLRDatasource
	{
	}

	/// <summary>
	/// The engine's datasources; an empty MasterSourceName means no master.
	/// </summary>
	public interface IXLRDatasources
	{
		XLRDatasource Add(string Name, string Range, string MacroBefore, string MacroAfter, string MasterSourceName);
	}

	/// <summary>
	/// The engine's named parameters.
	/// </summary>
	public interface IXLRParameters
	{
		void Add(string Name, object Value);
	}

	/// <summary>
	/// One datasource as added; its index in the collection is the index of its CurrencyManager
	/// in the Datasets array handed to Report.
	/// </summary>
	internal sealed class EngineDatasource : XLRDatasource
	{
		internal EngineDatasource(string name, string range, string macroBefore, string macroAfter, string masterSourceName)
		{
			Name = name ?? "";
			Range = range ?? "";
			MacroBefore = macroBefore ?? "";
			MacroAfter = macroAfter ?? "";
			MasterSourceName = (masterSourceName ?? "").Trim();
		}

		public string Name { get; private set; }
		internal string Range { get; private set; }
		internal string MacroBefore { get; private set; }
		internal string MacroAfter { get; private set; }
		internal string MasterSourceName { get; private set; }
	}

	internal sealed class EngineDatasources : IXLRDatasources
	{
		internal readonly List<EngineDatasource> Items = new List<EngineDatasource>();

		public XLRDatasource Add(string Name, string Range, string MacroBefore, string MacroAfter, string MasterSourceName)
		{
			EngineDatasource ds = new EngineDatasource(Name, Range, MacroBefore, MacroAfter, MasterSourceName);
			Items.Add(ds);
			return ds;
		}
	}

	internal sealed class EngineParameters : IXLRParameters
	{
		internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

		public void Add(string Name, object Value)
		{
			Items.Add(new KeyValuePair<string, object>(Name ?? "", Value));
		}
	}
}
