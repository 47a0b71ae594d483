// Stand-in for a browser engine's document (Mono.WebBrowser.DOM.IDocument): html, head and body elements
// built in memory; every change asks the engine to show the page's text again.
using System;
using Mono.WebBrowser.DOM;

#pragma warning disable 67

namespace Mono.WebKit
{
    internal class Document : Node, IDocument
    {
        private readonly WebBrowser browser;
        private readonly string url;
        private readonly Element html;
        private readonly Element body;

        internal Document(WebBrowser browser, string url) : base(null, null)
        {
            this.browser = browser;
            this.url = url;
            html = new Element(this, "html");
            html.AppendChild(new Element(this, "head"));
            body = new Element(this, "body");
            html.AppendChild(body);
        }

        internal void Changed()
        {
            browser.ShowPage();
        }

        internal override string GetText()
        {
            return body.GetText();
        }

        public override NodeType Type { get { return NodeType.Document; } }
        public IElement Body { get { return body; } }
        public IElement DocumentElement { get { return html; } }
        public string Url { get { return url; } }
        public IWindow Window { get { return browser.Window; } }

        public IElement CreateElement(string tagName)
        {
            return new Element(this, tagName);
        }

        public IElementCollection GetElementsByTagName(string name)
        {
            IElementCollection found = html.GetElementsByTagName(name);
            if (name == "*" || name.Equals("html", StringComparison.OrdinalIgnoreCase))
                ((ElementCollection)found).Insert(0, html);
            return found;
        }

        public IElement GetElementById(string id)
        {
            foreach (IElement element in html.All)
                if (element.GetAttribute("id") == id)
                    return element;
            return null;
        }

        /// <summary>
        /// Title always reads as empty and cannot be set in this stub, whereas a browser document
        /// reports and sets the page title. Write, InvokeScript, GetElement by point and the
        /// members below throw NotSupportedException instead of acting.
        /// </summary>
        public string Title { get { return string.Empty; } set { throw new NotSupportedException(); } }
        public IAttribute CreateAttribute(string name) { throw new NotSupportedException(); }
        public IElement GetElement(int x, int y) { throw new NotSupportedException(); }
        public string InvokeScript(string script) { throw new NotSupportedException(); }
        public void Write(string text) { throw new NotSupportedException(); }
        public IElement Active { get { throw new NotSupportedException(); } }
        public string ActiveLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Anchors { get { throw new NotSupportedException(); } }
        public IElementCollection Applets { get { throw new NotSupportedException(); } }
        public string BackColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string Background { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string Charset { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string Cookie { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IDocumentType DocType { get { throw new NotSupportedException(); } }
        public string Domain { get { throw new NotSupportedException(); } }
        public string ForeColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Forms { get { throw new NotSupportedException(); } }
        public IElementCollection Images { get { throw new NotSupportedException(); } }
        public IDOMImplementation Implementation { get { throw new NotSupportedException(); } }
        public string LinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Links { get { throw new NotSupportedException(); } }
        public IStylesheetList Stylesheets { get { throw new NotSupportedException(); } }
        public string VisitedLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        /// <summary>
        /// This stub never raises LoadStopped.
        /// </summary>
        public event EventHandler LoadStopped;
    }
}
