/*
 * Builds pages into a live WebBrowser document and checks the resulting DOM: block counts, styles,
 * text, attributes and the scroll offset. WithDocument sets the engine variable, shows a form
 * holding a browser, and pumps messages until the first DocumentCompleted. It then hands the
 * document to the test's delegate and pumps once more before the form is disposed. Several
 * expected values are fixed strings, compared as they stand.
 */
using System;
using System.Windows.Forms;
using Xunit;

public class HtmlPageBuilderTests
{
    // Shows a browser on a form, waits for its first document (about:blank) and builds into it.
    private static void WithDocument(Action<HtmlDocument> build)
    {
        // The engine is chosen through the environment before the WebBrowser is constructed in
        // this call.
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        using (Form form = new Form())
        {
            WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };
            form.Controls.Add(browser);
            bool completed = false;
            browser.DocumentCompleted += delegate { completed = true; };
            form.Show();
            // The loop makes at most 200 DoEvents passes with no sleep, and the assertion below
            // fails if the blank document never finished loading.
            for (int i = 0; i < 200 && !completed; i++)
                Application.DoEvents();
            Assert.True(completed);
            build(browser.Document);
            // Messages queued by the build are processed before the form and browser are disposed.
            Application.DoEvents();
        }
    }

    [Fact]
    public void AboutPageShowsProductLinesAndImage()
    {
        WithDocument(document =>
        {
            HtmlPageBuilder.BuildAboutPage(document);
            HtmlElementCollection blocks = document.Body.Children;
            // The about page yields six top-level blocks. The product lines sit in the second
            // child of the first block.
            Assert.Equal(6, blocks.Count);
            Assert.Equal("S1755064634", blocks[0].Style);
            HtmlElement lines = blocks[0].Children[1];
            Assert.Equal("S1755064604", lines.Style);
            Assert.Equal("S1755064802", lines.Children[0].InnerText);
            // The second line ends with the running assembly's product version after a fixed
            // prefix.
            Assert.Equal("S1755064775" + Application.ProductVersion, lines.Children[1].InnerText);
            Assert.Equal("S1755064584", lines.Children[3].GetAttribute("S1755064714"));
            // The image is found by tag name anywhere in the document, not by its position.
            Assert.Equal("S1755065078", document.GetElementsByTagName("S1755065058")[0].GetAttribute("S1755065080"));
            Assert.Equal("S1755064995", blocks[2].Style);
            Assert.Equal("S1755065052", blocks[2].InnerText);
        });
    }

    [Fact]
    public void ClearPageWithoutStyleEmptiesTheBodyAndScrollsToTop()
    {
        WithDocument(document =>
        {
            HtmlPageBuilder.BuildAboutPage(document);
            // The page is scrolled to 40 first, so the test can show that clearing resets the
            // offset to 0.
            HtmlPageBuilder.ScrollTo(document, 40);
            Assert.Equal(40, document.Body.ScrollTop);
            // A null style clears the body's inline style as well as its content.
            HtmlPageBuilder.ClearPage(document, null);
            Assert.Empty(document.Body.Children);
            Assert.Equal(string.Empty, document.Body.InnerText);
            Assert.Equal(0, document.Body.ScrollTop);
            Assert.Equal(string.Empty, document.Body.Style);
        });
    }

    [Fact]
    public void ClearPageWritesTheDisplaySettingsIntoTheBodyStyle()
    {
        WithDocument(document =>
        {
            GlyphSource style = new GlyphSource();
            style.SetFontSize(120);
            style.SetBackColor(System.Drawing.Color.Transparent);
            HtmlPageBuilder.ClearPage(document, style);
            // The font size of 120 appears in the body style, followed by a fixed unit text.
            Assert.Contains("120S1755063663", document.Body.Style);
            // A transparent background leaves out the token that an opaque colour, here (255, 0,
            // 16), writes in.
            Assert.DoesNotContain("S1755073840", document.Body.Style);
            style.SetBackColor(System.Drawing.Color.FromArgb(255, 0, 16));
            HtmlPageBuilder.ClearPage(document, style);
            Assert.Contains("S1755073840", document.Body.Style);
        });
    }

    [Fact]
    public void HeaderFieldsReplaceThePageAndTextIsAppended()
    {
        WithDocument(document =>
        {
            HtmlPageBuilder.BuildAboutPage(document);
            HtmlPageBuilder.SetHeaderFields(document, "keyword", "漢字");
            HtmlPageBuilder.AppendText(document, "message");
            HtmlElementCollection blocks = document.Body.Children;
            // Setting the header fields replaces the about page's six blocks with two elements,
            // and AppendText adds a third after them.
            Assert.Equal(3, blocks.Count);
            Assert.Equal("S1755071398", blocks[0].TagName);
            Assert.Equal("keyword", blocks[0].InnerText);
            Assert.Equal("S1755071423", blocks[1].TagName);
            Assert.Equal("漢字", blocks[1].InnerText);
            Assert.Equal("S1755071382", blocks[2].TagName);
            // The appended text element carries a class name as well as the message.
            Assert.Equal("S1755086636", blocks[2].GetAttribute("className"));
            Assert.Equal("message", blocks[2].InnerText);
        });
    }
}
