// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook), which needs Outlook
// installed. A plain in-memory mailbox: one store whose default folders hold the mail items,
// contacts and distribution lists a test puts in; every answer comes from that state. Only the
// members the program uses are here. Collections are 1-based, as in Outlook.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16
    }

    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olDistributionListItem = 7
    }

    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }

    public enum OlWindowState { olMaximized = 0, olMinimized = 1, olNormalWindow = 2 }

    public class Application
    {
        private readonly NameSpace session = new NameSpace();
        private readonly Explorer explorer = new Explorer();

        public NameSpace Session { get { return session; } }

        public NameSpace GetNamespace(string Type)
        {
            return session;
        }

        public dynamic ActiveWindow()
        {
            return explorer;
        }

        public void Quit()
        {
            session.Logoff();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Explorer
    {
        public OlWindowState WindowState { get; set; } = OlWindowState.olNormalWindow;
    }

    public class _NameSpace
    {
        private readonly Folders stores = new Folders();
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> defaults = new Dictionary<OlDefaultFolders, MAPIFolder>();

        public _NameSpace()
        {
            // One store; its folders in the order a new mailbox lists them.
            MAPIFolder store = stores.Add(OlItemType.olMailItem);
            Default(store, OlDefaultFolders.olFolderDeletedItems, OlItemType.olMailItem);
            Default(store, OlDefaultFolders.olFolderInbox, OlItemType.olMailItem);
            Default(store, OlDefaultFolders.olFolderOutbox, OlItemType.olMailItem);
            Default(store, OlDefaultFolders.olFolderSentMail, OlItemType.olMailItem);
            Default(store, OlDefaultFolders.olFolderCalendar, OlItemType.olAppointmentItem);
            Default(store, OlDefaultFolders.olFolderContacts, OlItemType.olContactItem);
            Default(store, OlDefaultFolders.olFolderJournal, OlItemType.olJournalItem);
            Default(store, OlDefaultFolders.olFolderNotes, OlItemType.olNoteItem);
            Default(store, OlDefaultFolders.olFolderTasks, OlItemType.olTaskItem);
            Default(store, OlDefaultFolders.olFolderDrafts, OlItemType.olMailItem);
        }

        private void Default(MAPIFolder store, OlDefaultFolders which, OlItemType itemType)
        {
            defaults[which] = store.Folders.Add(itemType);
        }

        /// <summary>True between Logon and Logoff.</summary>
        public bool LoggedOn { get; private set; }

        public Folders Folders { get { return stores; } }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return defaults[FolderType];
        }

        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
            LoggedOn = true;
        }

        public void Logoff()
        {
            LoggedOn = false;
        }
    }

    public class NameSpace : _NameSpace
    {
    }

    public class MAPIFolder
    {
        private readonly Folders folders = new Folders();
        private readonly Items items;

        public MAPIFolder(OlItemType defaultItemType)
        {
            DefaultItemType = defaultItemType;
            items = new Items(this);
        }

        public OlItemType DefaultItemType { get; private set; }

        public Folders Folders { get { return folders; } }

        public Items Items { get { return items; } }
    }

    public class Folders : IEnumerable
    {
        private readonly List<MAPIFolder> list = new List<MAPIFolder>();

        public int Count { get { return list.Count; } }

        public MAPIFolder this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

        /// <summary>Adds a subfolder whose new items are of the given type.</summary>
        internal MAPIFolder Add(OlItemType Type)
        {
            MAPIFolder folder = new MAPIFolder(Type);
            list.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class _Items : IEnumerable
    {
        private readonly List<object> list = new List<object>();
        private readonly MAPIFolder parent;

        public _Items(MAPIFolder parent)
        {
            this.parent = parent;
        }

        public int Count { get { return list.Count; } }

        public dynamic this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

        /// <summary>
        /// Creates a new item in the folder: of the folder's default type, or of the OlItemType
        /// given (a distribution list in the contacts folder).
        /// </summary>
        public dynamic Add(object Type = null)
        {
            OlItemType itemType = Type == null ? parent.DefaultItemType : (OlItemType)Type;
            object item;
            switch (itemType)
            {
                case OlItemType.olContactItem:
                    item = new ContactItem();
                    break;
                case OlItemType.olDistributionListItem:
                    item = new DistListItem();
                    break;
                case OlItemType.olMailItem:
                    item = new MailItem();
                    break;
                default:
                    throw new ArgumentException("This stand-in holds mail items, contacts and distribution lists only.");
            }
            list.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class Items : _Items
    {
        public Items(MAPIFolder parent) : base(parent)
        {
        }
    }

    public class _MailItem
    {
        private readonly Recipients recipients = new Recipients();
        private readonly Attachments attachments = new Attachments();

        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public bool ReadReceiptRequested { get; set; }
        public bool Saved { get; set; }
        public Recipients Recipients { get { return recipients; } }
        public Attachments Attachments { get { return attachments; } }

        /// <summary>The display names of the To recipients, separated by "; ", as Outlook shows them.</summary>
        public string To
        {
            get
            {
                List<string> names = new List<string>();
                foreach (Recipient recipient in recipients)
                {
                    if (recipient.Type == (int)OlMailRecipientType.olTo)
                    {
                        names.Add(recipient.Name);
                    }
                }
                return string.Join("; ", names);
            }
        }
    }

    public class MailItem : _MailItem
    {
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> list = new List<Recipient>();

        public int Count { get { return list.Count; } }

        public Recipient this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

        /// <summary>Adds a To recipient as typed; its address is known once it is resolved.</summary>
        public Recipient Add(string Name)
        {
            Recipient recipient = new Recipient { Name = Name, Type = (int)OlMailRecipientType.olTo };
            list.Add(recipient);
            return recipient;
        }

        /// <summary>Resolves every recipient; true when all of them resolved.</summary>
        public bool ResolveAll()
        {
            bool all = true;
            foreach (Recipient recipient in list)
            {
                all &= recipient.Resolve();
            }
            return all;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class Recipient
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public int Type { get; set; }
        public bool Resolved { get; private set; }

        /// <summary>
        /// A recipient that has no address yet is taken as typed: its name is its address (a
        /// one-off address). One that already has an address keeps it.
        /// </summary>
        public bool Resolve()
        {
            if (string.IsNullOrEmpty(Address))
            {
                Address = Name;
            }
            Resolved = !string.IsNullOrEmpty(Address);
            return Resolved;
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> list = new List<Attachment>();

        public int Count { get { return list.Count; } }

        public Attachment this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

        /// <summary>Attaches a file by its path; the attachment's FileName is the file's name.</summary>
        public Attachment Add(object Source, object Type = null)
        {
            Attachment attachment = new Attachment
            {
                FileName = System.IO.Path.GetFileName(Convert.ToString(Source)),
                Type = Type == null ? OlAttachmentType.olByValue : (OlAttachmentType)Type
            };
            list.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class Attachment
    {
        public string FileName { get; set; }
        public OlAttachmentType Type { get; set; }
    }

    public class ContactItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
    }

    public class DistListItem
    {
        public string DLName { get; set; }
    }
}
