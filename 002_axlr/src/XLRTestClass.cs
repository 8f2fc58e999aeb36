/*
 * Declares a creatable COM class whose extern GetName is forwarded by the runtime to the
 * underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace axlr {
    /// <summary>
    /// With ClassInterfaceType.None, no class interface is generated; only the listed interfaces
    /// are exposed.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("5B058FF8-3127-4FEF-8D41-C99623691612"), ClassInterface(ClassInterfaceType.None)]
    public class XLRTestClass : IXLRTest, XLRTest {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int GetName();
    }
}
