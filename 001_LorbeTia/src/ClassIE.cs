using System.Runtime.InteropServices;

namespace LorbeTia
{
    /// <summary>
    /// Coclass interface of the browser-side class; "new ClassIE()" creates a ClassIEClass through
    /// COM.
    /// </summary>
    [ComImport]
    [Guid("64938BEE-74B4-4734-BD2E-1C78072361F2")]
    [CoClass(typeof(ClassIEClass))]
    public interface ClassIE : _ClassIE
    {
    }
}
