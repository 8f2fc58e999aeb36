namespace axlr {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Source dispinterface of XLReportClass; the engine raises AfterMasterMoveNext after it moves
    /// a master datasource to its next row, before it writes that row's details.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC46-5919-11D5-A9D5-000347075DEC")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IXLReportEvents {
        
        [DispIdAttribute(1)]
        void AfterMasterMoveNext([In][MarshalAs(UnmanagedType.Interface)] XLRDatasource Master, [In][MarshalAs(UnmanagedType.Interface)] XLRDatasource Detail, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Param);
    }
    
    /// <summary>
    /// Handler form of IXLReportEvents.AfterMasterMoveNext.
    /// </summary>
    public delegate void IXLReportEvents_AfterMasterMoveNextEventHandler(XLRDatasource Master, XLRDatasource Detail, ref object Param);
    
    /// <summary>
    /// The events of IXLReportEvents as .NET events.
    /// </summary>
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public interface IXLReportEvents_Event {
        
        event IXLReportEvents_AfterMasterMoveNextEventHandler AfterMasterMoveNext;
    }
}
