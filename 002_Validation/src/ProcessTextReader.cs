namespace Validation
{
    public static partial class ProcessTextReader
    {
        public static string Content;
        public static string lastDetail;
    }
}
