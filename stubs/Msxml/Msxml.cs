// Stand-in for the MSXML DOM library (namespace MSXML: DOMDocument, IXMLDOMNode, ...). It does the XML
// work by handing on to System.Xml; only the members the program's files use.
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace MSXML
{
    public interface IXMLDOMNode
    {
        string nodeName { get; }
        object nodeValue { get; set; }
        object nodeTypedValue { get; }
        string text { get; set; }
        string xml { get; }
        IXMLDOMNodeList childNodes { get; }
        IXMLDOMNamedNodeMap attributes { get; }
        IXMLDOMNode selectSingleNode(string queryString);
        IXMLDOMNodeList selectNodes(string queryString);
    }

    public interface IXMLDOMParseError
    {
        string reason { get; }
        int errorCode { get; }
    }

    public interface DOMDocument : IXMLDOMNode
    {
        bool async { get; set; }
        bool validateOnParse { get; set; }
        bool resolveExternals { get; set; }
        IXMLDOMParseError parseError { get; }
        IXMLDOMNode documentElement { get; }
        bool load(object xmlSource);
        bool loadXML(string bstrXML);
    }

    /// <summary>Read-only 1-argument indexer, for the item[i] form of the COM indexed property.</summary>
    public class ItemIndexer
    {
        private readonly System.Func<int, IXMLDOMNode> get;
        internal ItemIndexer(System.Func<int, IXMLDOMNode> get) { this.get = get; }
        public IXMLDOMNode this[int index] { get { return get(index); } }
    }

    /// <summary>0-based list of nodes, as in MSXML.</summary>
    public class IXMLDOMNodeList : IEnumerable
    {
        private readonly List<IXMLDOMNode> nodes;
        internal IXMLDOMNodeList(List<IXMLDOMNode> nodes) { this.nodes = nodes; }
        public int length { get { return nodes.Count; } }
        public IXMLDOMNode this[int index] { get { return get_item(index); } }
        public ItemIndexer item { get { return new ItemIndexer(get_item); } }
        public IXMLDOMNode get_item(int index) { return index >= 0 && index < nodes.Count ? nodes[index] : null; }
        public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }
    }

    /// <summary>0-based list of a node's attributes.</summary>
    public class IXMLDOMNamedNodeMap : IEnumerable
    {
        private readonly XmlAttributeCollection attributes;
        internal IXMLDOMNamedNodeMap(XmlAttributeCollection attributes) { this.attributes = attributes; }
        public int length { get { return attributes == null ? 0 : attributes.Count; } }
        public IXMLDOMNode this[int index] { get { return get_item(index); } }
        public ItemIndexer item { get { return new ItemIndexer(get_item); } }
        public IXMLDOMNode get_item(int index) { return index >= 0 && index < length ? XmlDomNode.Wrap(attributes[index]) : null; }
        public IXMLDOMNode getNamedItem(string name) { return attributes == null ? null : XmlDomNode.Wrap(attributes[name]); }
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < length; i++) yield return get_item(i);
        }
    }

    /// <summary>A node of a loaded document.</summary>
    public class XmlDomNode : IXMLDOMNode
    {
        protected XmlNode node;
        protected XmlDomNode(XmlNode node) { this.node = node; }

        internal static IXMLDOMNode Wrap(XmlNode node) { return node == null ? null : new XmlDomNode(node); }

        public string nodeName { get { return node.Name; } }
        public object nodeValue { get { return node.Value; } set { node.Value = value == null ? null : value.ToString(); } }
        public object nodeTypedValue { get { return node.InnerText; } }
        public string text { get { return node.InnerText; } set { node.InnerText = value; } }
        public string xml { get { return node.OuterXml; } }

        public IXMLDOMNodeList childNodes
        {
            get
            {
                List<IXMLDOMNode> list = new List<IXMLDOMNode>();
                foreach (XmlNode child in node.ChildNodes) list.Add(Wrap(child));
                return new IXMLDOMNodeList(list);
            }
        }

        public IXMLDOMNamedNodeMap attributes { get { return new IXMLDOMNamedNodeMap(node.Attributes); } }
        public IXMLDOMNode selectSingleNode(string queryString) { return Wrap(node.SelectSingleNode(queryString)); }

        public IXMLDOMNodeList selectNodes(string queryString)
        {
            List<IXMLDOMNode> list = new List<IXMLDOMNode>();
            foreach (XmlNode found in node.SelectNodes(queryString)) list.Add(Wrap(found));
            return new IXMLDOMNodeList(list);
        }
    }

    internal class ParseError : IXMLDOMParseError
    {
        public string reason { get; internal set; }
        public int errorCode { get; internal set; }
    }

    public class DOMDocumentClass : XmlDomNode, DOMDocument
    {
        private ParseError error = new ParseError();

        public DOMDocumentClass() : base(new XmlDocument()) { }

        private XmlDocument Document { get { return (XmlDocument)node; } }

        public bool async { get; set; } = true;
        public bool validateOnParse { get; set; } = true;
        public bool resolveExternals { get; set; }
        public IXMLDOMParseError parseError { get { return error; } }
        public IXMLDOMNode documentElement { get { return Wrap(Document.DocumentElement); } }

        /// <summary>Loads a file; a failure is reported through parseError and a false return.</summary>
        public bool load(object xmlSource)
        {
            return Parse(() => Document.Load(xmlSource.ToString()));
        }

        public bool loadXML(string bstrXML)
        {
            return Parse(() => Document.LoadXml(bstrXML));
        }

        private bool Parse(System.Action read)
        {
            error = new ParseError();
            if (!resolveExternals) Document.XmlResolver = null;
            try
            {
                read();
                return true;
            }
            catch (System.Exception e)
            {
                node = new XmlDocument();
                error = new ParseError { reason = e.Message, errorCode = e.HResult };
                return false;
            }
        }
    }
}
