// Stand-in for the Word object model (Microsoft.Office.Interop.Word): the application, its open
// documents and the selection. Saved documents are kept by path in Disk, from which Open reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class _Application
    {
        // Documents saved under a path, shared by every instance as files on disk are.
        internal static readonly Dictionary<string, Document> Disk = new Dictionary<string, Document>();

        public _Application()
        {
            Documents = new Documents((Application)this);
            Selection = new Selection((Application)this);
            Bibliography = new Bibliography();
            VBE = new Microsoft.Vbe.Interop.VBE();
        }

        public Documents Documents { get; }
        public Selection Selection { get; }
        public Bibliography Bibliography { get; }
        public Microsoft.Vbe.Interop.VBE VBE { get; }
        public bool Visible { get; set; }
        public WdWindowState WindowState { get; set; }
        /// <summary>The printer PrintOut prints to.</summary>
        public string ActivePrinter { get; set; } = "";

        /// <summary>The document opened or added last; Word refuses when none is open.</summary>
        public Document ActiveDocument
        {
            get
            {
                if (Documents.Count == 0) throw new COMException("This command is not available because no document is open.");
                return Documents.Active;
            }
        }

        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (Document d in new List<Document>(Documents.Items)) d.Close(SaveChanges);
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Quit(SaveChanges, OriginalFormat, RouteDocument);
        }
    }

    public class Application : _Application
    {
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        internal readonly List<Document> Items = new List<Document>();
        internal Document Active;

        internal Documents(Application application) { this.application = application; }

        public int Count { get { return Items.Count; } }

        public Document this[object index]
        {
            get
            {
                if (index is int) return Items[(int)index - 1];
                return Items.Find(d => string.Equals(d.Name, (string)index, StringComparison.OrdinalIgnoreCase));
            }
        }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        /// <summary>A new empty document, which becomes the active one.</summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            Document document = new Document(application, "Document" + (Items.Count + 1));
            Show(document);
            return document;
        }

        /// <summary>Opens the document saved at FileName (the open one when it is open already);
        /// a missing file or a wrong password makes Word refuse.</summary>
        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null, object OpenAndRepair = null, object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null)
        {
            string path = FileName as string;
            Document document;
            if (path == null || !_Application.Disk.TryGetValue(path.ToLowerInvariant(), out document))
            {
                throw new COMException("Sorry, we couldn't find your file.");
            }
            if (!Items.Contains(document) && document.OpenPassword != null && !Equals(document.OpenPassword, PasswordDocument))
            {
                throw new COMException("The password is incorrect.");
            }
            document.Application = application;
            Show(document);
            return document;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return Open(FileName, ConfirmConversions, ReadOnly, AddToRecentFiles, PasswordDocument, PasswordTemplate, Revert, WritePasswordDocument, WritePasswordTemplate, Format, Encoding, Visible, OpenAndRepair, DocumentDirection, NoEncodingDialog, XMLTransform);
        }

        private void Show(Document document)
        {
            if (!Items.Contains(document)) Items.Add(document);
            Active = document;
        }

        internal void Remove(Document document)
        {
            Items.Remove(document);
            if (Active == document) Active = Items.Count > 0 ? Items[Items.Count - 1] : null;
        }
    }

    /// <summary>The selection, kept as a stretch of one story of the active document.</summary>
    public class Selection
    {
        private readonly Application application;
        private Story story;
        private int start, end;

        internal Selection(Application application) { this.application = application; }

        internal void Set(Story story, int start, int end)
        {
            this.story = story;
            this.start = start;
            this.end = end;
        }

        public Range Range
        {
            get
            {
                if (story == null) Set(application.ActiveDocument.MainStory, 0, 0);
                return new Range(story, start, end);
            }
        }

        /// <summary>Moves to the start of the line (the paragraph, or after a manual line break),
        /// keeping the end when extending.</summary>
        public int HomeKey(ref object Unit, ref object Extend)
        {
            if (story == null) Set(application.ActiveDocument.MainStory, 0, 0);
            int lineStart = start;
            while (lineStart > 0 && story.Text[lineStart - 1] != '\r' && story.Text[lineStart - 1] != '\v') lineStart--;
            int moved = start - lineStart;
            bool extend = Extend is WdMovementType && (WdMovementType)Extend == WdMovementType.wdExtend;
            start = lineStart;
            if (!extend) end = lineStart;
            return moved;
        }
    }
}
