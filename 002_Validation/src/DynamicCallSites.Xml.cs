using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>What ExtractPackage found in the last package it unpacked.</summary>
        public static PackageIndex Batch = new PackageIndex();

        // The diagram read by TryLoad: its points (Elements) and connections (Entries), the groups
        // built from them, the tree of nodes (Error is its root level) and the title of the top
        // point. Slot 0 of each array is unused.
        public static ChartSeriesInfo[] Elements = new ChartSeriesInfo[1];
        public static ChildEntry[] Entries = new ChildEntry[1];
        public static RouteGroup[] Groups = new RouteGroup[1];
        public static Diagnostic Error;
        /// <summary>The level of the tree that holds the node FindNode found last, positioned on it.</summary>
        public static Diagnostic Status;
        public static GroupSummary Output;
        public static string Title = "";

        /// <summary>The call sites IsTrue builds on first use and reuses.</summary>
        public static class CallSites2
        {
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsTrueSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, string, object>> EqualSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> OuterCallSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> InnerCallSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> ThirdMemberSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> SecondMemberSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> FirstMemberSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, int, object>> ItemIndexSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> ItemsSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, int, object>> RootIndexSite;
            public static System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>> RootItemsSite;
        }

        /// <summary>The groups of the last diagram read, and one more than the number of their steps.</summary>
        public struct GroupSummary
        {
            public RouteGroup[] Entries;
            public int Count;
        }

        /// <summary>The slides of an unpacked package. Entries is 1-based (slot 0 unused); Status is 1 after a successful unpack.</summary>
        public class PackageIndex
        {
            public int Status;
            public PackageEntry[] Entries = new PackageEntry[1];
        }

        /// <summary>One slide: the chart and diagram data parts it uses, 1-based. Kind is 1 when it uses any.</summary>
        public class PackageEntry
        {
            public int Kind;
            public int FileCount;
            public PackageFile[] Files = new PackageFile[1];
        }

        public class PackageFile
        {
            public string Name;
        }

        /// <summary>
        /// One level of a diagram's node tree, with a current node: Initialize adds a node and makes
        /// it current, Index (1-based) moves to another. Text, Name and IsAssistant are those of the
        /// current node, Child the level below it.
        /// </summary>
        public class Diagnostic
        {
            private class Node
            {
                public string Name;
                public string Text = "";
                public bool IsAssistant;
                public Diagnostic Children = new Diagnostic();
            }

            private readonly List<Node> nodes = new List<Node>();
            private int index;

            private Node Current { get { return nodes[index - 1]; } }

            public void Initialize()
            {
                nodes.Add(new Node());
                index = nodes.Count;
            }

            public int Count { get { return nodes.Count; } }
            public int Index { get { return index; } set { index = value; } }
            public string Name { get { return Current.Name; } set { Current.Name = value; } }
            public string Text { get { return Current.Text; } set { Current.Text = value; } }
            public bool IsAssistant { get { return Current.IsAssistant; } set { Current.IsAssistant = value; } }
            public Diagnostic Child { get { return Current.Children; } }

            /// <summary>Finds the node called name at this level or below; on success the level holding it is positioned on it.</summary>
            internal Diagnostic Find(string name)
            {
                for (int i = 1; i <= nodes.Count; i++)
                {
                    if (nodes[i - 1].Name == name)
                    {
                        index = i;
                        return this;
                    }
                    Diagnostic below = nodes[i - 1].Children.Find(name);
                    if (below != null) return below;
                }
                return null;
            }
        }

        /// <summary>The highest index of an array whose slot 0 is unused, i.e. its number of items.</summary>
        public static int UpperBound(Array items)
        {
            return items.GetUpperBound(0);
        }

        /// <summary>Looks for the node called name in tree; when found, Status is its level, positioned on it.</summary>
        public static bool FindNode(string name, Diagnostic tree)
        {
            Diagnostic found = tree == null ? null : tree.Find(name);
            if (found == null) return false;
            Status = found;
            return true;
        }

        /// <summary>
        /// The first child of node called childName whose child keyName has attribute attributeName
        /// equal to value; null when there is none.
        /// </summary>
        public static MSXML.IXMLDOMNode FindChildNode(object node, string childName, string keyName, string attributeName, string value)
        {
            if (node == null) return null;
            foreach (MSXML.IXMLDOMNode child in ((MSXML.IXMLDOMNode)node).childNodes)
            {
                if (child.nodeName != childName) continue;
                MSXML.IXMLDOMNode key = child.selectSingleNode(keyName);
                if (key == null) continue;
                MSXML.IXMLDOMNode attribute = key.attributes.getNamedItem(attributeName);
                if (attribute != null && Convert.ToString(attribute.nodeValue) == value) return child;
            }
            return null;
        }

        /// <summary>FindChildNode under the node that path selects in document.</summary>
        public static MSXML.IXMLDOMNode FindNode(MSXML.DOMDocument document, string path, string childName, string keyName, string attributeName, string value)
        {
            return document == null ? null : FindChildNode(document.selectSingleNode(path), childName, keyName, attributeName, value);
        }

        public static string GetShapeName(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            return shape.Name;
        }

        /// <summary>
        /// Unpacks the saved presentation at package into folder and indexes its slides in Batch:
        /// for slide n, the chart and diagram data parts its relationships name, in their order.
        /// Returns false, with Batch.Status 0, when the file cannot be unpacked.
        /// </summary>
        public static bool ExtractPackage(string package, string folder)
        {
            Batch = new PackageIndex();
            try
            {
                Directory.CreateDirectory(folder);
                using (ZipArchive archive = ZipFile.OpenRead(package))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (entry.Name.Length == 0) continue;
                        string target = Path.Combine(folder, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                    List<PackageEntry> slides = new List<PackageEntry>();
                    for (int n = 1; ; n++)
                    {
                        ZipArchiveEntry rels = archive.GetEntry("ppt/slides/_rels/slide" + n + ".xml.rels");
                        if (archive.GetEntry("ppt/slides/slide" + n + ".xml") == null) break;
                        slides.Add(IndexSlide(rels));
                    }
                    Batch.Entries = new PackageEntry[slides.Count + 1];
                    slides.CopyTo(Batch.Entries, 1);
                }
            }
            catch
            {
                Batch = new PackageIndex();
                return false;
            }
            Batch.Status = 1;
            return true;
        }

        private static PackageEntry IndexSlide(ZipArchiveEntry rels)
        {
            PackageEntry slide = new PackageEntry();
            List<PackageFile> files = new List<PackageFile>();
            if (rels != null)
            {
                XmlDocument document = new XmlDocument();
                using (Stream stream = rels.Open()) document.Load(stream);
                foreach (XmlElement relationship in document.GetElementsByTagName("Relationship"))
                {
                    string type = relationship.GetAttribute("Type");
                    if (type.EndsWith("/chart") || type.EndsWith("/diagramData"))
                        files.Add(new PackageFile { Name = Path.GetFileName(relationship.GetAttribute("Target")) });
                }
            }
            slide.Files = new PackageFile[files.Count + 1];
            files.CopyTo(slide.Files, 1);
            slide.FileCount = files.Count;
            slide.Kind = files.Count > 0 ? 1 : 0;
            return slide;
        }

        /// <summary>Loads an XML part; null when the file is missing or does not parse.</summary>
        public static MSXML.DOMDocument LoadXmlDocument(string path)
        {
            MSXML.DOMDocument document = new MSXML.DOMDocumentClass();
            document.async = false;
            document.resolveExternals = false;
            document.validateOnParse = false;
            if (!System.IO.File.Exists(path) || !document.load(path))
            {
                return null;
            }
            return document;
        }

        /// <summary>
        /// The text of the node or attribute that path selects under node; "" when there is none.
        /// </summary>
        public static string GetAttributeValue(object node, string path)
        {
            MSXML.IXMLDOMNode found = node == null ? null : ((MSXML.IXMLDOMNode)node).selectSingleNode(path);
            return found == null ? "" : found.text;
        }

        /// <summary>
        /// The value of attribute attributeName on the node that path selects under node; "" when
        /// the node or the attribute is missing.
        /// </summary>
        public static string GetNodeValue(object node, string path, string attributeName)
        {
            MSXML.IXMLDOMNode found = node == null ? null : ((MSXML.IXMLDOMNode)node).selectSingleNode(path);
            if (found == null)
            {
                return "";
            }
            MSXML.IXMLDOMNode attribute = found.attributes.getNamedItem(attributeName);
            return attribute == null ? "" : Convert.ToString(attribute.nodeValue);
        }

        /// <summary>The chart of the sheet's chart object at index (1-based).</summary>
        public static Microsoft.Office.Interop.Excel.Chart GetChart(Microsoft.Office.Interop.Excel.Worksheet sheet, int index)
        {
            return ((Microsoft.Office.Interop.Excel.ChartObject)((Microsoft.Office.Interop.Excel._Worksheet)sheet).ChartObjects(index)).Chart;
        }

        /// <summary>The title's position as a number (an XlChartElementPosition).</summary>
        public static int GetTitlePosition(Microsoft.Office.Interop.Excel.ChartTitle title)
        {
            return (int)title.Position;
        }

        /// <summary>Whether the title has no fill and no line of its own.</summary>
        public static bool IsTitleUnformatted(Microsoft.Office.Interop.Excel.ChartTitle title)
        {
            return title.Format.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoFalse
                && title.Format.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse;
        }
    }
}
