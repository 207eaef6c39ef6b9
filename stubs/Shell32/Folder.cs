// Stand-in for the Windows Shell automation library (Shell32): the Folder type the program's call
// sites convert a shell folder to. Nothing reads its members, so it declares none.
namespace Shell32
{
    public interface Folder
    {
    }
}
