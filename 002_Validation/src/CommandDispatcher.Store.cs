using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;

namespace Validation
{
    /// <summary>
    /// The desktop mail client's store, read for grading. The client keeps it under WorkFolder: a
    /// folder of the client is a directory (its Id is the directory's path) and each of its items is
    /// a JSON file in it, read in file-name order. The folder list and one folder's item table are
    /// read through ResetCursor and SelectFolder; single items are looked up by subject through
    /// CheckRunner.QueryState and CheckRunner.FindRecord in the directory a WorkState names.
    /// Documents (address lists saved by Office programs) are read through OpenDocument.
    /// </summary>
    internal partial class CommandDispatcher
    {
        /// <summary>The store's three working folders, each a directory of WorkFolder named as the state.</summary>
        public enum WorkState { Started, Running, Completed }

        /// <summary>How a pane of a layout record is shown.</summary>
        public enum ValueKind { Maximized, Windowed, Minimized }

        /// <summary>The base the numbers of a layout record are written in.</summary>
        public const int HexBase = 16;

        /// <summary>
        /// A working folder as QueryState found it: Size is 0 when it could be read (1 when not),
        /// Status the number of its items (-1 when it is missing), Errors the number of its items
        /// still marked (Id 1).
        /// </summary>
        public struct ParseResult
        {
            public int Status;
            public int Size;
            public int Errors;
        }

        /// <summary>
        /// An item FindRecord looked up: Size is 0 when it was found (1 when not); LoadRecord fills
        /// in the rest from the item's file.
        /// </summary>
        public struct RecordInfo
        {
            public int Size;
            public int Id;
            public string Title;
            public string Url;
            public string Category;
            public string Extra;
            public string Token;
            public string Description;
            public string[] Tags;
            public int Offset;
            public int Length;
            /// <summary>The file of the item found; null when none.</summary>
            internal string Source;
        }

        /// <summary>One pane of a layout record (see ParseRecord).</summary>
        public struct Slot
        {
            public int Priority;
            public bool IsActive;
            public ValueKind Mode;
            public int Index;
        }

        /// <summary>The eleven panes a layout record can set.</summary>
        public struct ParseResult2
        {
            public Slot First;
            public Slot Second;
            public Slot Third;
            public Slot Fourth;
            public Slot Fifth;
            public Slot Sixth;
            public Slot Seventh;
            public Slot Eighth;
            public Slot Ninth;
            public Slot Tenth;
            public Slot Eleventh;
        }

        /// <summary>A folder of the store: its directory (Id), its parent's directory and its name.</summary>
        public class FolderEntry
        {
            public string Id;
            public string ParentId;
            public string Name;
        }

        /// <summary>One item of a folder's table: its state flags, its fields and its text.</summary>
        public class PropertyRow
        {
            public bool Hidden;
            public bool Deleted;
            public bool Archived;
            public bool Handled;
            public bool HasAttachment;
            public bool HasExtra;
            public PropertyFields Info = new PropertyFields();
            public string Text = "";
        }

        /// <summary>The fields an item of the store carries; one it leaves out reads as "".</summary>
        public class PropertyFields
        {
            public string Kind = "";
            public string Name = "";
            public string Value = "";
            public string Subject = "";
            public string Body = "";
            public string Folder = "";
            public string Flag = "";
            public string MailId = "";
            public string Key = "";
            public string Section = "";
            public string Category = "";
            public string FieldName = "";
            public string FolderName = "";
            public string TableName = "";
            public string Target = "";
            public string Arguments = "";
            public string Owner = "";
            public string Recipient = "";
            public string Recipients = "";
            public string TypeCode = "";
            public string Format = "";
            public int Width;
            public string Address = "";
            public string Caption = "";
            public string Title = "";
            public string AssignToEmail = "";
            public string AssignToName = "";
        }

        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        /// <summary>The folder the desktop client keeps its store and saved files in, ending with a separator.</summary>
        public static string WorkFolder = "";
        /// <summary>The store's folders, as ResetCursor listed them.</summary>
        public static FolderEntry[] FolderList = new FolderEntry[0];
        /// <summary>The items of the folder SelectFolder read, from index 1; index 0 is left blank.</summary>
        public static PropertyRow[] PropertyTable = new PropertyRow[0];
        /// <summary>The main window of the client the last grading step opened; 0 when none.</summary>
        public static int TargetWindowHandle;

        /// <summary>Lets go of the folder list and the item table read before.</summary>
        public static void ReleaseFolder()
        {
            FolderList = new FolderEntry[0];
            PropertyTable = new PropertyRow[0];
        }

        /// <summary>Lists every folder of the store, parents before their subfolders.</summary>
        public static void ResetCursor()
        {
            List<FolderEntry> folders = new List<FolderEntry>();
            if (WorkFolder != "" && Directory.Exists(WorkFolder))
            {
                AddFolders(Path.GetFullPath(WorkFolder).TrimEnd(Path.DirectorySeparatorChar), folders);
            }
            FolderList = folders.ToArray();
        }

        private static void AddFolders(string parent, List<FolderEntry> folders)
        {
            foreach (string directory in Directory.GetDirectories(parent).OrderBy(d => d, StringComparer.Ordinal))
            {
                folders.Add(new FolderEntry { Id = directory, ParentId = parent, Name = Path.GetFileName(directory) });
                AddFolders(directory, folders);
            }
        }

        /// <summary>The place in FolderList of the first folder named name (ignoring case); -1 when there is none.</summary>
        public static int FindFolder(string name)
        {
            for (int i = 0; i < FolderList.Length; i++)
            {
                if (string.Equals(FolderList[i].Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Reads the items of the folder whose Id is id into PropertyTable, from index 1.</summary>
        public static void SelectFolder(string id)
        {
            List<PropertyRow> rows = new List<PropertyRow> { new PropertyRow() };
            foreach (string file in ItemFiles(id))
            {
                rows.Add(Serializer.Deserialize<PropertyRow>(File.ReadAllText(file)));
            }
            PropertyTable = rows.ToArray();
        }

        /// <summary>The text of item row of PropertyTable; "" when it has none.</summary>
        public static string GetPropertyText(int row)
        {
            return PropertyTable[row].Text ?? "";
        }

        /// <summary>The item files of a folder's directory, in name order; none when it is missing.</summary>
        internal static string[] ItemFiles(string directory)
        {
            if (!Directory.Exists(directory))
            {
                return new string[0];
            }
            return Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The directory of a working folder, or of its subfolder folder when one is named.</summary>
        internal static string StateFolder(WorkState state, string folder)
        {
            string directory = Path.Combine(WorkFolder, state.ToString());
            return folder == "" ? directory : Path.Combine(directory, folder);
        }

        /// <summary>Fills in record's details from the item FindRecord found; a record not found is left as it is.</summary>
        public static void LoadRecord(ref RecordInfo record)
        {
            if (record.Size != 0 || record.Source == null)
            {
                return;
            }
            RecordInfo item = Serializer.Deserialize<RecordInfo>(File.ReadAllText(record.Source));
            record.Id = item.Id;
            record.Title = item.Title ?? "";
            record.Url = item.Url ?? "";
            record.Category = item.Category ?? "";
            record.Extra = item.Extra ?? "";
            record.Token = item.Token ?? "";
            record.Description = item.Description ?? "";
            record.Tags = item.Tags ?? new string[0];
            record.Offset = item.Offset;
            record.Length = item.Length;
        }

        /// <summary>Lets go of the item a record was found at.</summary>
        public static void CloseRecord(ref RecordInfo record)
        {
            record.Source = null;
        }

        /// <summary>
        /// Opens the address list saved at path into StateHolder.Document; true when it could be
        /// read. With exclusive the file is held for the check until the document is closed. A text
        /// list has no password, so password is not asked for.
        /// </summary>
        public static bool OpenDocument(string path, bool exclusive, string password)
        {
            try
            {
                StateHolder.Document = new PropertyDocument(path, exclusive);
                return true;
            }
            catch (Exception)
            {
                StateHolder.Document = null;
                return false;
            }
        }

        /// <summary>
        /// The position (from 1) in StateHolder.Document of the first entry with first name first
        /// and last name last, ignoring case and surrounding spaces; an empty first matches on the
        /// last name alone. 0 when there is none.
        /// </summary>
        public static int FindItem(string first, string last)
        {
            for (int i = 1; i <= StateHolder.Document.Count; i++)
            {
                if (first != "" && !SameText(StateHolder.Document.ReadProperty(i, StringTable.Decode(93669)), first))
                {
                    continue;
                }
                if (SameText(StateHolder.Document.ReadProperty(i, StringTable.Decode(782274)), last))
                {
                    return i;
                }
            }
            return 0;
        }

        private static bool SameText(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The code of a layout record's entry: the entry trimmed and in capitals.</summary>
        public static string NormalizeRecord(string entry)
        {
            return entry.Trim().ToUpperInvariant();
        }
    }
}
