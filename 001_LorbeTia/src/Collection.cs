using System.Runtime.InteropServices;

namespace VBA
{
    /// <summary>
    /// The VBA library's Collection, as the older MainApp interfaces type their myLangColl property.
    /// It crosses only as an interface pointer here; none of its members is called through this
    /// library, so none is declared.
    /// </summary>
    [ComImport]
    [Guid("A4C46780-499F-101B-BB78-00AA00383CBB")]
    public interface Collection
    {
    }
}
