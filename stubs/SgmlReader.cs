// スタブ: SGMLリーダーライブラリの SgmlReader の代わり。
// そのライブラリはどのレジストリからも取得できないため、HTMLの解析は HtmlAgilityPack に任せ、
// その要素ツリーを XML として読ませる XmlReader だけをここに置く。
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using HtmlAgilityPack;

namespace LibNiconico.NiconicoApi.Sgml
{
    /// <summary>
    /// HTMLページを XML として読む XmlReader
    /// 要素名と属性名は CaseFolding に従い、実体参照は展開し、コメントと DOCTYPE は除く
    /// </summary>
    public class SgmlReader : XmlReader
    {
        private XmlReader inner;

        public TextReader InputStream { get; set; }

        /// <summary>
        /// DocType and IgnoreDtd are only stored and nothing in this stub reads them, whereas the
        /// library's SgmlReader uses DocType to choose the DTD that guides parsing, such as its
        /// built-in HTML one.
        /// </summary>
        public string DocType { get; set; }

        public CaseFolding CaseFolding { get; set; }

        public bool IgnoreDtd { get; set; }

        private XmlReader Inner
        {
            get
            {
                if (inner == null)
                {
                    var html = new HtmlDocument();
                    html.Load(InputStream);
                    var elements = html.DocumentNode.ChildNodes.Select(convert).OfType<XElement>().ToList();
                    var root = elements.Count == 1 ? elements[0] : new XElement(fold("html"), elements);
                    inner = new XDocument(root).CreateReader();
                }
                return inner;
            }
        }

        private string fold(string name)
        {
            switch (CaseFolding)
            {
                case CaseFolding.ToLower: name = name.ToLowerInvariant(); break;
                case CaseFolding.ToUpper: name = name.ToUpperInvariant(); break;
            }
            return XmlConvert.EncodeLocalName(name);
        }

        private XNode convert(HtmlNode node)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Element:
                    var element = new XElement(fold(node.OriginalName));
                    foreach (var attribute in node.Attributes)
                    {
                        var name = fold(attribute.OriginalName);
                        if (name != "" && element.Attribute(name) == null)
                        {
                            element.SetAttributeValue(name, HtmlEntity.DeEntitize(attribute.Value));
                        }
                    }
                    var raw = node.Name == "script" || node.Name == "style";
                    foreach (var child in node.ChildNodes)
                    {
                        var converted = raw && child.NodeType == HtmlNodeType.Text ? new XText(((HtmlTextNode)child).Text) : convert(child);
                        if (converted != null)
                        {
                            element.Add(converted);
                        }
                    }
                    return element;
                case HtmlNodeType.Text:
                    return new XText(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
                default:
                    return null;
            }
        }

        public override int AttributeCount { get { return Inner.AttributeCount; } }
        public override string BaseURI { get { return Inner.BaseURI; } }
        public override int Depth { get { return Inner.Depth; } }
        public override bool EOF { get { return Inner.EOF; } }
        public override bool IsEmptyElement { get { return Inner.IsEmptyElement; } }
        public override string LocalName { get { return Inner.LocalName; } }
        public override string NamespaceURI { get { return Inner.NamespaceURI; } }
        public override XmlNameTable NameTable { get { return Inner.NameTable; } }
        public override XmlNodeType NodeType { get { return Inner.NodeType; } }
        public override string Prefix { get { return Inner.Prefix; } }
        public override ReadState ReadState { get { return Inner.ReadState; } }
        public override string Value { get { return Inner.Value; } }
        public override string GetAttribute(int i) { return Inner.GetAttribute(i); }
        public override string GetAttribute(string name) { return Inner.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return Inner.GetAttribute(name, namespaceURI); }
        public override string LookupNamespace(string prefix) { return Inner.LookupNamespace(prefix); }
        public override bool MoveToAttribute(string name) { return Inner.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return Inner.MoveToAttribute(name, ns); }
        public override bool MoveToElement() { return Inner.MoveToElement(); }
        public override bool MoveToFirstAttribute() { return Inner.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return Inner.MoveToNextAttribute(); }
        public override bool Read() { return Inner.Read(); }
        public override bool ReadAttributeValue() { return Inner.ReadAttributeValue(); }
        public override void ResolveEntity() { Inner.ResolveEntity(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && inner != null)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
