namespace axlr {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Default dual interface of XLReportClass; each DispId must match the component's type
    /// library.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC45-5919-11D5-A9D5-000347075DEC")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXLReport {
        
        [DispIdAttribute(1)]
        void Report([In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets);
        
        [DispIdAttribute(2)]
        void Edit();
        
        [DispIdAttribute(-552)]
        void AboutBox();
        
        [DispIdAttribute(16)]
        void ReportTo([In][MarshalAs(UnmanagedType.BStr)] string WorkbookName, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets);
        
        [DispIdAttribute(21)]
        void Report2([In][Optional][MarshalAs(UnmanagedType.Struct)] object Workbook, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ExcelApp);
        
        [DispIdAttribute(23)]
        void Report3([In][MarshalAs(UnmanagedType.Struct)] object OLEObject);
        
        [DispIdAttribute(3)]
        string Template { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(4)]
        string ActiveSheet { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(5)]
        DataExportModeConstants DataExportMode { get; [param: In] set; }
        
        [DispIdAttribute(6)]
        bool Debug { get; [param: In] set; }
        
        [DispIdAttribute(7)]
        bool DisplayAlerts { get; [param: In] set; }
        
        [DispIdAttribute(8)]
        ExcelInstanceConstants ExcelInstance { get; [param: In] set; }
        
        [DispIdAttribute(9)]
        string MacroAfter { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(10)]
        string MacroBefore { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(11)]
        string MultisheetColumnName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(12)]
        XLRDatasource MultisheetSource { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In][param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [DispIdAttribute(13)]
        string ReportBookName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(14)]
        bool SaveClipboard { get; [param: In] set; }
        
        [DispIdAttribute(15)]
        bool IsExcelHost { get; [param: In] set; }
        
        /// <summary>
        /// The engine's datasources, in the order Report's Datasets array must follow.
        /// </summary>
        [DispIdAttribute(17)]
        IXLRDatasources Datasources { [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispIdAttribute(18)]
        IXLRParameters Parameters { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
    
    /// <summary>
    /// Coclass interface: the default interface plus the source events; CoClass lets callers write
    /// new XLReport() to create XLReportClass.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC45-5919-11D5-A9D5-000347075DEC")]
    [CoClassAttribute(typeof(XLReportClass))]
    public interface XLReport : IXLReport, IXLReportEvents_Event {
    }
}
