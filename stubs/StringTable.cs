// Stand-in for the program's hidden string table, which the source does not hold.
// Decode(n) gives "s" + n: distinct for each id and usable as an identifier, XPath name,
// column name and file name. It decodes nothing and holds no plain text.
namespace Validation
{
    public static class StringTable
    {
        public static string Decode(int id)
        {
            return "s" + id;
        }
    }
}
