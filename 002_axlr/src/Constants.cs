namespace axlr {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Which Excel instance the engine uses; the values must match the type library.
    /// </summary>
    [GuidAttribute("F529FC4A-5919-11D5-A9D5-000347075DEC")]
    public enum ExcelInstanceConstants {
        
        xlrNewInstance = 0,
        
        xlrRunningOrNew = 1,
    }
    
    /// <summary>
    /// How the engine hands the data to Excel; the values must match the type library.
    /// </summary>
    [GuidAttribute("F529FC4B-5919-11D5-A9D5-000347075DEC")]
    public enum DataExportModeConstants {
        
        xlrExportCSV = 0,
        
        xlrExportDDE = 1,
        
        xlrExportVariant = 2,
    }
}
