namespace Validation
{
    /// <summary>
    /// The update description the server gives as JSON: the program file's name, the size of the
    /// packed update and the MD5 of the unpacked file. Field names are the JSON keys.
    /// </summary>
    public class ELBERA_UPDATE_INFO
    {
        public string NameExe;
        public long SizeZip;
        public string MD5Exe;
    }
}
