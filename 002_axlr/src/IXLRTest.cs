/*
 * Declares a COM dual interface with one method, GetName, at dispatch ID 1, returning an int.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace axlr {
    [ComImport, Guid("54E87AC2-EC10-4D7C-A29E-1B3908A6D6FA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXLRTest {
        /// <summary>
        /// The runtime's COM interop supplies the body.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        int GetName();
    }
}
