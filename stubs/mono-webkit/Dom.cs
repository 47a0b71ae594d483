// Stand-in for the DOM of a browser engine (Mono.WebBrowser.DOM): an in-memory document of elements, text,
// attributes and inline style. Its element, style and window objects implement the program's ScriptHost,
// DocumentScript and WindowScript, as the mshtml objects behind HtmlElement.DomElement do on Windows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Mono.WebBrowser.DOM;

#pragma warning disable 67

namespace Mono.WebKit
{
    internal class Node : INode
    {
        internal readonly Document document;
        internal Node parent;
        internal readonly List<Node> children = new List<Node>();
        internal string value;

        internal Node(Document document, string value)
        {
            this.document = document;
            this.value = value;
        }

        internal virtual string GetText()
        {
            return value;
        }

        internal virtual string GetHtml()
        {
            return WebUtility.HtmlEncode(value);
        }

        internal void Clear()
        {
            foreach (Node child in children)
                child.parent = null;
            children.Clear();
            document.Changed();
        }

        public INode AppendChild(INode child)
        {
            Node node = (Node)child;
            if (node.parent != null)
                node.parent.RemoveChild(node);
            node.parent = this;
            children.Add(node);
            document.Changed();
            return node;
        }

        public INode RemoveChild(INode child)
        {
            Node node = (Node)child;
            if (children.Remove(node))
                node.parent = null;
            document.Changed();
            return node;
        }

        public INode Parent { get { return parent; } }
        public IDocument Owner { get { return document; } }
        public virtual NodeType Type { get { return NodeType.Text; } }
        public string Value { get { return value; } set { this.value = value; document.Changed(); } }

        /// <summary>
        /// Handlers are accepted and dropped, and Click and the other node events are never raised,
        /// whereas a browser engine fires them on user input.
        /// </summary>
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { throw new NotSupportedException(); }
        /// <summary>
        /// InsertBefore and ReplaceChild throw in this stub, whereas a DOM inserts or replaces the
        /// child.
        /// </summary>
        public INode InsertBefore(INode newChild, INode refChild) { throw new NotSupportedException(); }
        public INode ReplaceChild(INode newChild, INode oldChild) { throw new NotSupportedException(); }
        public IntPtr AccessibleObject { get { throw new NotSupportedException(); } }
        public IAttributeCollection Attributes { get { throw new NotSupportedException(); } }
        public INodeList ChildNodes { get { throw new NotSupportedException(); } }
        public INode FirstChild { get { throw new NotSupportedException(); } }
        public INode LastChild { get { throw new NotSupportedException(); } }
        public string LocalName { get { throw new NotSupportedException(); } }
        public INode Next { get { throw new NotSupportedException(); } }
        public INode Previous { get { throw new NotSupportedException(); } }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter,
            MouseLeave, MouseMove, MouseOver, MouseUp, OnBlur, OnFocus;
    }

    // Markup set through InnerHTML is kept as it was written; its text is the markup without tags.
    internal class Markup : Node
    {
        internal Markup(Document document, string html) : base(document, html) { }

        internal override string GetText()
        {
            return WebUtility.HtmlDecode(Regex.Replace(value, "<[^>]*>", string.Empty));
        }

        internal override string GetHtml()
        {
            return value;
        }
    }

    internal class Element : Node, IElement, ScriptHost
    {
        private readonly string tag;
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Style style;
        private int scrollTop;

        internal Element(Document document, string tag) : base(document, null)
        {
            this.tag = tag;
            style = new Style(document);
        }

        /// <summary>
        /// The text joins the children's text and adds a newline before each non-span child
        /// element; a browser's innerText takes its line breaks from the layout instead.
        /// </summary>
        internal override string GetText()
        {
            StringBuilder text = new StringBuilder();
            foreach (Node child in children)
            {
                if (child is Element && !((Element)child).tag.Equals("span", StringComparison.OrdinalIgnoreCase) && text.Length > 0 && text[text.Length - 1] != '\n')
                    text.Append('\n');
                text.Append(child.GetText());
            }
            return text.ToString();
        }

        internal override string GetHtml()
        {
            StringBuilder html = new StringBuilder("<" + tag);
            foreach (KeyValuePair<string, string> attribute in attributes)
                html.Append(" " + attribute.Key + "=\"" + WebUtility.HtmlEncode(attribute.Value) + "\"");
            if (style.GetCssText().Length > 0)
                html.Append(" style=\"" + WebUtility.HtmlEncode(style.GetCssText()) + "\"");
            return html.Append(">").Append(InnerHTML).Append("</" + tag + ">").ToString();
        }

        private void Collect(string name, ElementCollection found)
        {
            foreach (Node child in children)
            {
                Element element = child as Element;
                if (element == null)
                    continue;
                if (name == "*" || element.tag.Equals(name, StringComparison.OrdinalIgnoreCase))
                    found.Add(element);
                element.Collect(name, found);
            }
        }

        public DocumentScript GetStyle()
        {
            return style;
        }

        public override NodeType Type { get { return NodeType.Element; } }
        public string TagName { get { return tag; } }

        public IElement AppendChild(IElement child)
        {
            return (IElement)AppendChild((INode)child);
        }

        public IElementCollection GetElementsByTagName(string name)
        {
            ElementCollection found = new ElementCollection();
            Collect(name, found);
            return found;
        }

        public string GetAttribute(string name)
        {
            if (name.Equals("style", StringComparison.OrdinalIgnoreCase))
                return style.GetCssText();
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        public bool HasAttribute(string name)
        {
            return GetAttribute(name) != null;
        }

        public void SetAttribute(string name, string value)
        {
            if (name.Equals("style", StringComparison.OrdinalIgnoreCase))
                style.SetCssText(value);
            else
                attributes[name] = value;
            document.Changed();
        }

        public string InnerText
        {
            get { return GetText(); }
            set
            {
                Clear();
                if (!string.IsNullOrEmpty(value))
                    AppendChild(new Node(document, value));
            }
        }

        public string InnerHTML
        {
            get
            {
                StringBuilder html = new StringBuilder();
                foreach (Node child in children)
                    html.Append(child.GetHtml());
                return html.ToString();
            }
            set
            {
                // The markup is not parsed into elements, so GetElementsByTagName, GetElementById
                // and Children do not see elements written this way, as they would in a browser.
                Clear();
                if (!string.IsNullOrEmpty(value))
                    AppendChild(new Markup(document, value));
            }
        }

        public string OuterHTML { get { return GetHtml(); } set { throw new NotSupportedException(); } }
        public string Style { get { return style.GetCssText(); } set { style.SetCssText(value); } }
        /// <summary>
        /// Only the value is stored, clamped at zero; nothing scrolls, the value has no upper
        /// limit, and ScrollLeft always reads 0.
        /// </summary>
        public int ScrollTop { get { return scrollTop; } set { scrollTop = Math.Max(0, value); } }

        public IElementCollection All { get { return GetElementsByTagName("*"); } }

        public IElementCollection Children
        {
            get
            {
                ElementCollection found = new ElementCollection();
                foreach (Node child in children)
                    if (child is Element)
                        found.Add(child);
                return found;
            }
        }

        /// <summary>
        /// Blur and Focus do nothing in this stub.
        /// </summary>
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { throw new NotSupportedException(); }
        public int ClientHeight { get { throw new NotSupportedException(); } }
        public int ClientWidth { get { throw new NotSupportedException(); } }
        public System.IO.Stream ContentStream { get { throw new NotSupportedException(); } }
        public bool Disabled { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int OffsetHeight { get { throw new NotSupportedException(); } }
        public int OffsetLeft { get { throw new NotSupportedException(); } }
        public IElement OffsetParent { get { throw new NotSupportedException(); } }
        public int OffsetTop { get { throw new NotSupportedException(); } }
        public int OffsetWidth { get { throw new NotSupportedException(); } }
        public string OuterText { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int ScrollHeight { get { throw new NotSupportedException(); } }
        public int ScrollLeft { get { return 0; } set { throw new NotSupportedException(); } }
        public int ScrollWidth { get { throw new NotSupportedException(); } }
        public int TabIndex { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
    }

    // An element's inline style: CSS properties in the order they were set; text that is no declaration is
    // kept as it was written.
    internal class Style : DocumentScript
    {
        private readonly Document document;
        private readonly List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

        internal Style(Document document)
        {
            this.document = document;
        }

        internal string GetCssText()
        {
            StringBuilder css = new StringBuilder();
            foreach (KeyValuePair<string, string> property in properties)
                css.Append((css.Length > 0 ? " " : string.Empty) + property.Key + (property.Value == null ? string.Empty : ": " + property.Value + ";"));
            return css.ToString();
        }

        internal void SetCssText(string css)
        {
            // The text is split at every semicolon without real CSS parsing. A semicolon inside a
            // quoted value therefore breaks it, and a part without a colon is kept rather than
            // ignored as a browser would.
            properties.Clear();
            foreach (string declaration in (css ?? string.Empty).Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0)
                    Set(declaration.Substring(0, colon), declaration.Substring(colon + 1));
                else if (declaration.Trim().Length > 0)
                    Set(declaration, null);
            }
            document.Changed();
        }

        private void Set(string name, string value)
        {
            name = name.Trim();
            properties.RemoveAll(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
            properties.Add(new KeyValuePair<string, string>(name, value == null ? null : value.Trim()));
        }

        // Script names (backgroundColor) and CSS names (background-color) address the same property.
        private static string CssName(string name)
        {
            return Regex.Replace(name, "[A-Z]", m => "-" + m.Value.ToLowerInvariant());
        }

        public void RemoveAttribute(string name, int flags)
        {
            string css = CssName(name);
            properties.RemoveAll(p => p.Key.Equals(css, StringComparison.OrdinalIgnoreCase) || p.Key == name);
            document.Changed();
        }

        public void SetBackgroundImage(string value)
        {
            Set("background-image", value);
            document.Changed();
        }

        public void SetFontSize(string value)
        {
            Set("font-size", value);
            document.Changed();
        }

        public void SetBackgroundColor(string value)
        {
            Set("background-color", value);
            document.Changed();
        }
    }

    internal class ElementCollection : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { throw new NotSupportedException(); } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { throw new NotSupportedException(); } }
    }
}
