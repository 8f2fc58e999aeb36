// Stand-in for the report engine's COM server (see shared PLAN): its two enumerations, with the
// names and values of the interop in 002_axlr, so the component's casts and stores bind and agree.
namespace axlr
{
	/// <summary>
	/// Which Excel instance the engine would use; kept as a setting only.
	/// </summary>
	public enum ExcelInstanceConstants
	{
		xlrNewInstance = 0,
		xlrRunningOrNew = 1,
	}

	/// <summary>
	/// How the engine would hand the data to Excel; kept as a setting only.
	/// </summary>
	public enum DataExportModeConstants
	{
		xlrExportCSV = 0,
		xlrExportDDE = 1,
		xlrExportVariant = 2,
	}
}
