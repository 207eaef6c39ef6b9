// Stand-in for the Word object model (Microsoft.Office.Interop.Word): Document, which holds the
// main text and everything anchored in it. Members the Word checks reach by late binding under
// other names are answered from LateBound, which a test fills.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial class _Document : DynamicObject
    {
        internal Application Application;
        internal readonly Story MainStory;
        internal string OpenPassword;
        internal string WritePasswordText;
        internal string ProtectionPassword;
        private string fullName;

        internal _Document(Application application, string name)
        {
            Application = application;
            fullName = name;
            MainStory = new Story((Document)this, "\r");
            Sections = new Sections((Document)this);
            Footnotes = new Footnotes((Document)this);
            Endnotes = new Endnotes((Document)this);
            Revisions = new Revisions((Document)this);
            MailMerge = new MailMerge((Document)this);
            Tables = new Tables();
            InlineShapes = new InlineShapes();
            Subdocuments = new Subdocuments();
            Bibliography = new Bibliography();
            Bookmarks = new Bookmarks((Document)this);
            ProtectionType = WdProtectionType.wdNoProtection;
        }

        /// <summary>Members reached by late binding, by name, as a test put them in.</summary>
        public Dictionary<string, object> LateBound { get; } = new Dictionary<string, object>();

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return LateBound.TryGetValue(binder.Name, out result);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            return LateBoundObject.Invoke(LateBound, binder.Name, args, out result);
        }

        public string FullName { get { return fullName; } }
        public string Name { get { return System.IO.Path.GetFileName(fullName); } }
        public bool TrackRevisions { get; set; }
        public bool HasPassword { get { return OpenPassword != null; } }
        public bool WriteReserved { get { return WritePasswordText != null; } }
        public WdProtectionType ProtectionType { get; private set; }

        public Sections Sections { get; }
        public Footnotes Footnotes { get; }
        public Endnotes Endnotes { get; }
        public Revisions Revisions { get; }
        public MailMerge MailMerge { get; }
        public Tables Tables { get; }
        public InlineShapes InlineShapes { get; }
        public Subdocuments Subdocuments { get; }
        public Bibliography Bibliography { get; }
        public Bookmarks Bookmarks { get; }
        public Styles Styles { get; } = new Styles();
        internal readonly List<Field> AllFields = new List<Field>();
        public Fields Fields { get { return new Fields((Document)this, 0, MainStory.Text.Length); } }
        public Paragraphs Paragraphs { get { return new Paragraphs(MainStory, 0, MainStory.Text.Length); } }
        public Words Words { get { return Range().Words; } }
        public Lists Lists { get { return new Lists(MainStory); } }
        public PageSetup PageSetup { get { return Sections[1].PageSetup; } }

        /// <summary>Setting the open password makes the document need it to open; the write
        /// password makes it write reserved.</summary>
        public string Password { set { OpenPassword = value; } }
        public string WritePassword { set { WritePasswordText = value; } }

        public Range Range() { return new Range(MainStory, 0, MainStory.Text.Length); }
        public Range Range(object Start, object End) { return RangeOf(Start, End); }
        public Range Range(ref object Start, ref object End) { return RangeOf(Start, End); }

        private Range RangeOf(object start, object end)
        {
            int startIndex = start is int ? (int)start : 0;
            int endIndex = end is int ? (int)end : MainStory.Text.Length;
            return new Range(MainStory, startIndex, endIndex);
        }

        /// <summary>Names of the items a cross-reference of the type can point to, in a 1-based
        /// array as Word gives them.</summary>
        public object GetCrossReferenceItems(ref object ReferenceType)
        {
            List<string> names = (WdReferenceType)ReferenceType == WdReferenceType.wdRefTypeBookmark ? Bookmarks.Names : new List<string>();
            Array items = Array.CreateInstance(typeof(object), new[] { names.Count }, new[] { 1 });
            for (int i = 0; i < names.Count; i++) items.SetValue(names[i], i + 1);
            return items;
        }

        public object GetCrossReferenceItems(object ReferenceType)
        {
            return GetCrossReferenceItems(ref ReferenceType);
        }

        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null)
        {
            ProtectionType = Type;
            ProtectionPassword = Password as string;
        }

        public void Unprotect(object Password = null)
        {
            if (ProtectionPassword != null && !Equals(ProtectionPassword, Password))
            {
                throw new COMException("The password is incorrect.");
            }
            ProtectionType = WdProtectionType.wdNoProtection;
        }

        public void Save()
        {
            Application.Disk[fullName.ToLowerInvariant()] = (Document)this;
        }

        public void SaveAs(object FileName, object FileFormat = null, object LockComments = null, object Password = null, object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null, object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null)
        {
            fullName = (string)FileName;
            Save();
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            SaveAs(FileName);
        }

        /// <summary>Closes the document, saving it first when SaveChanges is true.</summary>
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges) Save();
            Application.Documents.Remove((Document)this);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Close(SaveChanges, OriginalFormat, RouteDocument);
        }

        /// <summary>Prints the text to the application's active printer, a line a paragraph.</summary>
        public void PrintOut()
        {
            PrintCapture.CapturePrinter.Print(Application.ActivePrinter, MainStory.Text.Replace("\r", "\r\n"));
        }
    }

    public class Document : _Document
    {
        internal Document(Application application, string name) : base(application, name) { }
    }
}
