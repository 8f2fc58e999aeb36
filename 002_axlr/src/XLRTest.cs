using System;
using System.Runtime.InteropServices;

namespace axlr {
    /// <summary>
    /// Coclass interface: it carries the default interface's Guid, and CoClass lets callers write
    /// new XLRTest() to create XLRTestClass.
    /// </summary>
    [ComImport, Guid("54E87AC2-EC10-4D7C-A29E-1B3908A6D6FA"), CoClass(typeof(XLRTestClass))]
    public interface XLRTest : IXLRTest {
    }
}
