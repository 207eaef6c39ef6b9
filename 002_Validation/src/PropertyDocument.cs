using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace Validation
{
    /// <summary>
    /// An address list an Office program saved as comma-separated text: the first line names the
    /// fields, every further line is one entry. Opened by CommandDispatcher.OpenDocument into
    /// StateHolder.Document.
    /// </summary>
    public class PropertyDocument
    {
        private readonly List<Dictionary<string, string>> entries = new List<Dictionary<string, string>>();
        private FileStream held;

        /// <summary>Reads the list at path; with exclusive the file stays held until Close.</summary>
        public PropertyDocument(string path, bool exclusive)
        {
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, exclusive ? FileShare.None : FileShare.ReadWrite);
            TextFieldParser parser = new TextFieldParser(stream, System.Text.Encoding.Default, true, true);
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(",");
            parser.HasFieldsEnclosedInQuotes = true;
            string[] names = parser.EndOfData ? new string[0] : parser.ReadFields();
            while (!parser.EndOfData)
            {
                string[] values = parser.ReadFields();
                Dictionary<string, string> entry = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < names.Length && i < values.Length; i++)
                {
                    entry[names[i]] = values[i];
                }
                entries.Add(entry);
            }
            parser.Close();
            if (exclusive)
            {
                held = stream;
            }
            else
            {
                stream.Dispose();
            }
        }

        /// <summary>The number of entries.</summary>
        public int Count
        {
            get { return entries.Count; }
        }

        /// <summary>The field name of entry index (from 1); "" when the entry has no such field.</summary>
        public string ReadProperty(int index, string name)
        {
            string value;
            return entries[index - 1].TryGetValue(name, out value) ? value : "";
        }

        /// <summary>Lets go of the file.</summary>
        public void Close()
        {
            if (held != null)
            {
                held.Dispose();
                held = null;
            }
        }
    }
}
