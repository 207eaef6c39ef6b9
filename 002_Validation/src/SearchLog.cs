using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

namespace Validation
{
    /// <summary>
    /// The web mail client's data. The client keeps it as JSON in one file under
    /// StateHolder.LocalRootPath (named by StringTable.Decode(765667)): its folders with their
    /// messages ("Folders"), the browser's history ("History") and the task view it opens on
    /// ("View"). The web checks read it into StateHolder.Folders and StateHolder.History; the
    /// Prepare steps of CommandDispatcher write it.
    /// </summary>
    internal static class SearchLog
    {
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        /// <summary>The data text Load read, for Parse.</summary>
        private static string loaded = "";

        private static string DataFile
        {
            get { return StateHolder.LocalRootPath + StringTable.Decode(765667); }
        }

        /// <summary>Forgets the folders read before, so a check sees only what it reads itself.</summary>
        public static void Clear()
        {
            StateHolder.Folders = new StateHolder.MailFolder[0];
        }

        /// <summary>
        /// Reads the folders of the client's data file named source into StateHolder.Folders. A
        /// client that saved nothing (no file, or no folders in it) leaves no folders.
        /// </summary>
        public static void Add(string source)
        {
            Dictionary<string, object> data = Read(StateHolder.LocalRootPath + source);
            object folders;
            StateHolder.Folders = data.TryGetValue("Folders", out folders) && folders != null
                ? Serializer.ConvertToType<StateHolder.MailFolder[]>(folders)
                : new StateHolder.MailFolder[0];
        }

        /// <summary>The folders read last.</summary>
        public static StateHolder.MailFolder[] GetFolders()
        {
            return StateHolder.Folders;
        }

        /// <summary>Reads the client's data file for Parse; a missing file reads as empty.</summary>
        public static void Load()
        {
            loaded = File.Exists(DataFile) ? File.ReadAllText(DataFile) : "";
        }

        /// <summary>Puts the history of the data Load read into StateHolder.History.</summary>
        public static void Parse()
        {
            Dictionary<string, object> data = loaded.Trim() == "" ? new Dictionary<string, object>() : Serializer.Deserialize<Dictionary<string, object>>(loaded);
            object history;
            StateHolder.History = data.TryGetValue("History", out history) && history != null
                ? Serializer.ConvertToType<BrowserHistory>(history)
                : new BrowserHistory();
        }

        /// <summary>
        /// Sets the client up on task view view. With fresh, the data file starts over with no
        /// folders and no history; with open, the client is started on the data file through
        /// StateHolder.LauncherPath and its process and window are kept in
        /// CommandDispatcher.ProcessId and TargetWindowHandle. A client that cannot be started
        /// leaves the data in place.
        /// </summary>
        public static void OpenTask(int view, bool open, bool fresh)
        {
            Dictionary<string, object> data = fresh ? new Dictionary<string, object>() : Read(DataFile);
            if (fresh)
            {
                data["Folders"] = new ArrayList();
                data["History"] = new BrowserHistory();
            }
            data["View"] = view;
            Write(data);
            if (open)
            {
                try
                {
                    System.Diagnostics.Process client = System.Diagnostics.Process.Start(StateHolder.LauncherPath, '"' + DataFile + '"');
                    CommandDispatcher.ProcessId = client.Id;
                    CommandDispatcher.TargetWindowHandle = (int)client.MainWindowHandle;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The path of the client's folder named name, by which entries are added to it. The
        /// folder is made (with its name as its path) when the data has none of that name.
        /// </summary>
        public static string GetItem(string name)
        {
            Dictionary<string, object> data = Read(DataFile);
            ArrayList folders = FoldersOf(data);
            foreach (object folder in folders)
            {
                Dictionary<string, object> f = (Dictionary<string, object>)folder;
                if (Convert.ToString(f["Name"]) == name)
                {
                    return Convert.ToString(f["Path"]);
                }
            }
            Dictionary<string, object> made = new Dictionary<string, object>();
            made["Name"] = name;
            made["Path"] = name;
            made["Items"] = new ArrayList();
            folders.Add(made);
            Write(data);
            return name;
        }

        /// <summary>
        /// Adds a calendar entry to the client's folder at path folder: its subject, start and end,
        /// location, organizer, category and body, the reminder and busy codes, the required
        /// attendees (its To) and the optional ones (its CC, none when null).
        /// </summary>
        public static void AddEntry(string folder, string subject, DateTime start, DateTime end, string location, string organizer, string category, string body, int reminder, string[] attendees, string[] optionalAttendees, int busy)
        {
            Dictionary<string, object> data = Read(DataFile);
            foreach (object f in FoldersOf(data))
            {
                Dictionary<string, object> target = (Dictionary<string, object>)f;
                if (Convert.ToString(target["Path"]) != folder)
                {
                    continue;
                }
                Dictionary<string, object> entry = new Dictionary<string, object>();
                entry["Subject"] = subject;
                entry["Start"] = start.ToString("s");
                entry["End"] = end.ToString("s");
                entry["Location"] = location;
                entry["Organizer"] = organizer;
                entry["Category"] = category;
                entry["Body"] = body;
                entry["Reminder"] = reminder;
                entry["Busy"] = busy;
                entry["To"] = Recipients(attendees);
                entry["CC"] = Recipients(optionalAttendees);
                object items;
                if (!target.TryGetValue("Items", out items) || !(items is ArrayList))
                {
                    items = new ArrayList();
                    target["Items"] = items;
                }
                ((ArrayList)items).Add(entry);
                Write(data);
                return;
            }
        }

        private static ArrayList Recipients(string[] names)
        {
            ArrayList list = new ArrayList();
            if (names != null)
            {
                foreach (string name in names)
                {
                    Dictionary<string, object> recipient = new Dictionary<string, object>();
                    recipient["DisplayName"] = name;
                    list.Add(recipient);
                }
            }
            return list;
        }

        private static ArrayList FoldersOf(Dictionary<string, object> data)
        {
            object folders;
            if (!data.TryGetValue("Folders", out folders) || !(folders is ArrayList))
            {
                folders = new ArrayList();
                data["Folders"] = folders;
            }
            return (ArrayList)folders;
        }

        private static Dictionary<string, object> Read(string path)
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, object>();
            }
            string text = File.ReadAllText(path);
            return text.Trim() == "" ? new Dictionary<string, object>() : Serializer.Deserialize<Dictionary<string, object>>(text);
        }

        private static void Write(Dictionary<string, object> data)
        {
            File.WriteAllText(DataFile, Serializer.Serialize(data));
        }
    }
}
