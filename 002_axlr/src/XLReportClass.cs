/*
 * Declares the managed wrapper for a registered COM report component. Because the class is marked
 * ComImport and carries a GUID, constructing it asks COM to create the object with that class ID,
 * and every member is an extern call that the runtime forwards to that object. The methods
 * (Report, Edit, ReportTo, Report2, Report3 and AboutBox) take VARIANT or BSTR arguments, most of
 * them optional. The get/set properties hold strings, enums, flags and a datasource. Events arrive
 * through the connection point named in ComSourceInterfaces.
 */
namespace axlr {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Creating this class with new calls COM activation for this GUID, so it throws COMException
    /// when the component is not registered. ClassInterfaceType.None stops the runtime from
    /// generating a class interface, so callers reach the object only through the interfaces listed
    /// on the class. ComSourceInterfaces takes a list of interface names separated by nulls and
    /// ended by a double null. The TypeLibType flags mark the coclass as creatable and as a
    /// control.
    /// </summary>
    [ComImport]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [GuidAttribute("F529FC47-5919-11D5-A9D5-000347075DEC")]
    [ComSourceInterfacesAttribute("axlr.IXLReportEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class XLReportClass : IXLReport, XLReport, IXLReportEvents_Event {
        
        /// <summary>
        /// InternalCall together with extern means there is no managed body, and the runtime sends
        /// the call to the COM object. The DispId must match the component's type library, or
        /// late-bound callers reach the wrong member. If Datasets is omitted, it is passed as
        /// Type.Missing, which reaches COM as a VARIANT meaning "parameter not found".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void Report([In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets);
        
        /// <summary>
        /// Takes no arguments and returns nothing; any HRESULT failure from the component comes
        /// back as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void Edit();
        
        /// <summary>
        /// Dispatch ID -552 is the standard ActiveX ID for showing a control's About box, so
        /// containers can call it without knowing this interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(-552)]
        public virtual extern void AboutBox();
        
        /// <summary>
        /// WorkbookName is required and is converted to a BSTR; a null string goes across as a null
        /// BSTR. Datasets is optional, as in Report.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(16)]
        public virtual extern void ReportTo([In][MarshalAs(UnmanagedType.BStr)] string WorkbookName, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets);
        
        /// <summary>
        /// All three arguments are optional VARIANTs, so any mix of workbook, datasets and
        /// application object can be left out and each missing one arrives as "parameter not
        /// found".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(21)]
        public virtual extern void Report2([In][Optional][MarshalAs(UnmanagedType.Struct)] object Workbook, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Datasets, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ExcelApp);
        
        /// <summary>
        /// Unlike the other report methods, this argument has no Optional attribute, so callers
        /// must pass a value, even if that value is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispIdAttribute(23)]
        public virtual extern void Report3([In][MarshalAs(UnmanagedType.Struct)] object OLEObject);
        
        /// <summary>
        /// Each accessor carries its own InternalCall attribute because a property is made of two
        /// separate methods; the getter turns the returned BSTR into a managed string.
        /// </summary>
        [DispIdAttribute(3)]
        public virtual extern string Template {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispIdAttribute(4)]
        public virtual extern string ActiveSheet {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// An enum-typed property crosses the COM boundary as its underlying integer value, so
        /// values outside the enum's defined members are not rejected here.
        /// </summary>
        [DispIdAttribute(5)]
        public virtual extern DataExportModeConstants DataExportMode {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        /// <summary>
        /// Under COM interop a bool is marshaled as VARIANT_BOOL by default, where true is -1 and
        /// false is 0.
        /// </summary>
        [DispIdAttribute(6)]
        public virtual extern bool Debug {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        [DispIdAttribute(7)]
        public virtual extern bool DisplayAlerts {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        /// <summary>
        /// Like DataExportMode, the value is passed as the integer behind ExcelInstanceConstants.
        /// </summary>
        [DispIdAttribute(8)]
        public virtual extern ExcelInstanceConstants ExcelInstance {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        [DispIdAttribute(9)]
        public virtual extern string MacroAfter {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispIdAttribute(10)]
        public virtual extern string MacroBefore {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispIdAttribute(11)]
        public virtual extern string MultisheetColumnName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Marshaled as an interface pointer, so the getter hands back a runtime-callable wrapper
        /// for the component's datasource object rather than a copy of it.
        /// </summary>
        [DispIdAttribute(12)]
        public virtual extern XLRDatasource MultisheetSource {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.Interface)] set;
        }
        
        [DispIdAttribute(13)]
        public virtual extern string ReportBookName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)] get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Like Debug, this is a VARIANT_BOOL flag that is read and written on the COM object.
        /// </summary>
        [DispIdAttribute(14)]
        public virtual extern bool SaveClipboard {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        [DispIdAttribute(15)]
        public virtual extern bool IsExcelHost {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In] set;
        }
        
        /// <summary>
        /// Only a getter is declared, so code that assigns to Datasources will not compile; callers
        /// change the collection through the returned interface.
        /// </summary>
        [DispIdAttribute(17)]
        public virtual extern IXLRDatasources Datasources {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        /// <summary>
        /// Read-only in the same way as Datasources; the parameter collection is reached through
        /// the IXLRParameters interface it returns.
        /// </summary>
        [DispIdAttribute(18)]
        public virtual extern IXLRParameters Parameters {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        /// <summary>
        /// Raised through the IXLReportEvents connection point named by ComSourceInterfaces.
        /// </summary>
        public virtual extern event IXLReportEvents_AfterMasterMoveNextEventHandler AfterMasterMoveNext;
    }
}
