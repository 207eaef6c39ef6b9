using System.Runtime.InteropServices;

namespace LorbeTia
{
    /// <summary>
    /// Coclass interface of the player; "new ClsPlayer()" creates a ClsPlayerClass through COM.
    /// </summary>
    [ComImport]
    [Guid("CF09BA15-2C3D-4B2E-A0AD-9A2648968E51")]
    [CoClass(typeof(ClsPlayerClass))]
    public interface ClsPlayer : _ClsPlayer
    {
    }
}
