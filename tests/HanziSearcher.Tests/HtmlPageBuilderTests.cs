using System;
using System.Windows.Forms;
using Xunit;

public class HtmlPageBuilderTests
{
    // Shows a browser on a form and waits for its first document (about:blank) to complete.
    private static void WithDocument(Action<HtmlDocument> build)
    {
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        using (Form form = new Form())
        {
            WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };
            form.Controls.Add(browser);
            bool completed = false;
            browser.DocumentCompleted += delegate { completed = true; };
            form.Show();
            for (int i = 0; i < 200 && !completed; i++)
                Application.DoEvents();
            Assert.True(completed);
            build(browser.Document);
            Application.DoEvents();
        }
    }

    [Fact]
    public void EngineBuildsThroughDocumentHelper()
    {
        WithDocument(document =>
        {
            HtmlElement div = DocumentHelper.AppendChild(document.Body, "div", "c", "hello");
            DocumentHelper.AppendSpan(div, " world");
            (DocumentHelper.GetDomElement(document.Body) as ScriptHost).GetStyle().SetFontSize("12pt");
            (DocumentHelper.GetDomWindow(document.Window) as WindowScript).ScrollTo(0, 5);
            Assert.Equal("hello world", document.GetElementsByTagName("div")[0].InnerText);
            Assert.Equal("c", div.GetAttribute("className"));
            Assert.Equal("font-size: 12pt;", document.Body.Style);
            Assert.Equal(5, document.Body.ScrollTop);
        });
    }
}
