using System.Windows.Forms;

internal static class DocumentHelper
{
    internal static HtmlElement AppendChild(HtmlElement parent, string tag)
    {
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
        HtmlElement link = AppendChild(document.GetElementsByTagName("head")[0], "link");
        AddAttribute(link, "rel", "stylesheet");
        AddAttribute(link, "type", "text/css");
        AddAttribute(link, "href", href);
    }
}
