using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dict;
using Xunit;

public class CharacterListViewTests
{
    sealed class Point : CodePoint
    {
        public Point(int value) { SetCodePoint(value); }
    }

    static CharacterListView MakeList(params int[] codes)
    {
        CharacterListView list = new CharacterListView();
        list.SetObjects(Array.ConvertAll(codes, c => new Point(c)));
        return list;
    }

    static string Text(ListViewItem item)
    {
        return char.ConvertFromUtf32(((CodePoint)((ListItem)item).GetTag()).ToInt32());
    }

    [Fact(Skip = "needs issue 10 (BlockCatalog.GetBlock)")]
    public void GroupsByBlockInCodePointOrder()
    {
        using (CharacterListView list = MakeList(0x6C38, 0x20000, 0x4E00, 0x3400, 0x4E01))
        {
            list.SetGrouping(0);
            Assert.Equal(new[] { BlockCatalog.GetBlockName(UnihanBlock.Unified), BlockCatalog.GetBlockName(UnihanBlock.ExtensionA), BlockCatalog.GetBlockName(UnihanBlock.ExtensionB) },
                new[] { list.Groups[0].Header, list.Groups[1].Header, list.Groups[2].Header });
            Assert.Equal(3, list.Groups.Count);
            Assert.Equal(new[] { "一", "丁", "永" }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Text(list.Groups[0].Items[i])));
            Assert.Equal("㐀", Text(list.Groups[1].Items[0]));
            Assert.Equal("𠀀", Text(list.Groups[2].Items[0]));
        }
    }

    [Fact(Skip = "needs issue 10 (BlockCatalog.GetBlock)")]
    public void CopyPutsSelectedCharactersOnClipboard()
    {
        using (Form form = new Form())
        using (CharacterListView list = MakeList(0x6C38, 0x5B57, 0x4E00))
        {
            form.Controls.Add(list);
            form.Show();
            foreach (ListViewItem item in list.Items)
                item.Selected = Text(item) != "一";
            Clipboard.SetText("-");
            list.CopySelectedText();
            Assert.Equal(list.GetSelectedObjects().Count, Clipboard.GetText().Length);
            Assert.Contains("永", Clipboard.GetText());
            Assert.Contains("字", Clipboard.GetText());

            // Ctrl+C takes the same path; with nothing selected the clipboard keeps its text.
            Message msg = new Message();
            MethodInfo key = typeof(CharacterListView).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            list.SelectedItems.Clear();
            Assert.True((bool)key.Invoke(list, new object[] { msg, Keys.C | Keys.Control }));
            Assert.Equal(2, Clipboard.GetText().Length);
        }
    }

    [Fact(Skip = "needs issue 10 (BlockCatalog.GetBlock)")]
    public void FilterHidesWhatItRejects()
    {
        using (CharacterListView list = MakeList(0x6C38, 0x5B57, 0x4E00))
        {
            list.SetDoubleBuffered(true);
            list.SetFilter(new PredicateFilter(o => ((CodePoint)o).ToInt32() != 0x5B57));
            Assert.Equal(2, list.GetVisibleItems().Count);
            Assert.DoesNotContain(list.GetVisibleItems().Cast<CodePoint>(), p => p.ToInt32() == 0x5B57);
            list.SetFilter(null);
            Assert.Equal(3, list.Items.Count);
        }
    }

    [Fact]
    public void GlyphPreviewDrawsTheCharacter()
    {
        GlyphSource settings = new GlyphSource();
        settings.SetFontSize(100);
        using (GlyphPreview preview = new GlyphPreview { Size = new Size(96, 96) })
        using (Bitmap bitmap = new Bitmap(96, 96))
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            preview.SetSource(settings);
            preview.SetRenderMode(0x6C38);
            g.Clear(Color.White);
            typeof(GlyphPreview).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(preview, new object[] { new PaintEventArgs(g, preview.ClientRectangle) });
            int inner = 0, edge = 0;
            for (int x = 0; x < 96; x++)
                for (int y = 0; y < 96; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        if (x > 12 && x < 84 && y > 12 && y < 84) inner++; else edge++;
                    }
            Assert.True(inner > 100);
            Assert.Equal(0, edge);
        }
    }
}
