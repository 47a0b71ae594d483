/*
 * Wraps calls on the WebBrowser HTML document so they run under Mono as well as on .NET, and adds
 * shortcuts for building elements. The DOM accessors read the wrappers' private fields when
 * running on Mono, and ExecCommand does nothing there. The AppendChild overloads build on one
 * another, each adding a class or a text to the one before.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

internal static class DocumentHelper
{
    // Mono's HtmlElement.DomElement and HtmlWindow.DomWindow throw NotSupportedException and its
    // HtmlDocument.ExecCommand throws NotImplementedException; there the engine's own objects are read from
    // the wrappers' fields, and the engine has no selection or editing commands.
    private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

    internal static object GetDomElement(HtmlElement element)
    {
        return mono ? typeof(HtmlElement).GetField("element", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(element) : element.DomElement;
    }

    internal static object GetDomWindow(HtmlWindow window)
    {
        return mono ? typeof(HtmlWindow).GetField("window", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window) : window.DomWindow;
    }

    internal static void ExecCommand(HtmlDocument document, string command, bool showUI, object value)
    {
        // On Mono the call is skipped, so callers get neither an error nor an effect.
        if (!mono)
            document.ExecCommand(command, showUI, value);
    }

    internal static HtmlElement AppendChild(HtmlElement parent, string tag)
    {
        // The element is created by the parent's own document, so it can be appended to that
        // parent.
        HtmlElement element = parent.Document.CreateElement(tag);
        parent.AppendChild(element);
        return element;
    }

    internal static HtmlElement AppendChild(HtmlElement parent, string tag, string cssClass)
    {
        HtmlElement element = AppendChild(parent, tag);
        AddAttribute(element, "className", cssClass);
        return element;
    }

    internal static HtmlElement AppendChild(HtmlElement parent, string tag, string cssClass, string text)
    {
        HtmlElement element = AppendChild(parent, tag, cssClass);
        // InnerText sets plain text, so markup characters in the text are shown as they are and
        // not parsed.
        element.InnerText = text;
        return element;
    }

    internal static HtmlElement AppendTextChild(HtmlElement parent, string tag, string text)
    {
        HtmlElement element = AppendChild(parent, tag);
        element.InnerText = text;
        return element;
    }

    internal static HtmlElement AppendSpan(HtmlElement parent, string text)
    {
        return AppendTextChild(parent, "span", text);
    }

    internal static void AddAttribute(HtmlElement element, string name, string value)
    {
        element.SetAttribute(name, value);
    }

    internal static void AttachStyleSheet(HtmlDocument document, string href)
    {
        // Adds the link to the first head element, so the stylesheet applies to the whole page.
        HtmlElement link = AppendChild(document.GetElementsByTagName("head")[0], "link");
        AddAttribute(link, "rel", "stylesheet");
        AddAttribute(link, "type", "text/css");
        AddAttribute(link, "href", href);
    }
}
