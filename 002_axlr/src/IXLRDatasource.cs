namespace axlr {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// A datasource of the engine; Name is the alias the template's ranges and the events use.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC48-5919-11D5-A9D5-000347075DEC")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXLRDatasource {
        
        [DispIdAttribute(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    
    /// <summary>
    /// Coclass interface of a datasource; the engine creates them in IXLRDatasources.Add.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC48-5919-11D5-A9D5-000347075DEC")]
    public interface XLRDatasource : IXLRDatasource {
    }
    
    /// <summary>
    /// The engine's datasource collection. Add returns the new datasource; an empty
    /// MasterSourceName means the datasource has no master.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC49-5919-11D5-A9D5-000347075DEC")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXLRDatasources {
        
        [DispIdAttribute(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XLRDatasource Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Range, [In][MarshalAs(UnmanagedType.BStr)] string MacroBefore, [In][MarshalAs(UnmanagedType.BStr)] string MacroAfter, [In][MarshalAs(UnmanagedType.BStr)] string MasterSourceName);
    }
    
    /// <summary>
    /// The engine's named parameters, which template cells refer to by name.
    /// </summary>
    [ComImport]
    [GuidAttribute("F529FC4C-5919-11D5-A9D5-000347075DEC")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXLRParameters {
        
        [DispIdAttribute(1)]
        void Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.Struct)] object Value);
    }
}
