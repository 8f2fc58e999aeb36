namespace PelnoNia.Reports
{
	/// <summary>
	/// Indicates whether Excel should use the already running instance of application
	/// or run a new one.
	/// </summary>
	public enum ExcelInstanceConstants
	{ 
		/// <summary>
		/// Inserting or reordering members changes their numeric values.
		/// </summary>
		xlrNewInstance, 
		xlrRunningOrNew 
	}

	/// <summary>
	/// Indicates the type of data passed from Excel to the incoming report file.
	/// </summary>
	public enum DataExportModeConstants
	{
		xlrExportCSV, 
		xlrExportDDE, 
		xlrExportVariant 
	}
}
