/*
 * Builds the character list, glyph preview, tile renderer and options dialog in memory and checks
 * them: sorting and grouping, copying to the clipboard, filtering, drawing, and editing through
 * the dialog's lists. Settings files go to fresh GUID-named paths under the temp folder, so the
 * tests share nothing on disk. Protected members such as ProcessCmdKey, OnClick and OnPaint, and
 * private fields, are reached through reflection. This lets the tests drive the controls without
 * user input. The copy test relies on the system clipboard, which it seeds and then reads after
 * each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dict;
using Xunit;

public class CharacterListViewTests
{
    /// <summary>
    /// Lets the tests turn a plain integer into a CodePoint object by calling SetCodePoint in the
    /// constructor.
    /// </summary>
    sealed class Point : CodePoint
    {
        public Point(int value) { SetCodePoint(value); }
    }

    /// <summary>
    /// The settings path has a new GUID name, so no earlier file is read; format errors are
    /// gathered in a fresh empty list, and one Point is loaded per code in the order given.
    /// </summary>
    static CharacterListView MakeList(params int[] codes)
    {
        CharacterListView list = new CharacterListView();
        list.SetSource(new BlockSource(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"), new List<DataFormatException>()));
        list.SetObjects(Array.ConvertAll(codes, c => new Point(c)));
        return list;
    }

    /// <summary>
    /// Each item is a ListItem whose tag is the CodePoint; ConvertFromUtf32 turns 0x20000 into a
    /// two-unit surrogate pair, which a plain char cast could not hold.
    /// </summary>
    static string Text(ListViewItem item)
    {
        return char.ConvertFromUtf32(((CodePoint)((ListItem)item).GetTag()).ToInt32());
    }

    [Fact]
    public void TilesSizedBySortModeGroupedByBlockOrFlagInCodePointOrder()
    {
        // The codes are passed out of order so that the assertions show sorting inside a group:
        // 0x4E00, 0x4E01 and 0x6C38 in the unified block, 0x3400 alone in Extension A, and 0x20000
        // in Extension B.
        using (CharacterListView list = MakeList(0x6C38, 0x20000, 0x4E00, 0x3400, 0x4E01))
        {
            list.GetSource().GetSettings().SetSortMode(SortMode.Larger);
            // The tile size is refreshed after the sort mode changes, and the Larger mode is
            // expected to give 128 by 128 tiles.
            list.RefreshTileSize();
            Assert.Equal(new Size(128, 128), list.TileSize);
            list.SetGrouping(0);
            // The groups come in block order, with Unified first, even though Extension A's 0x3400
            // is lower than every unified code here.
            Assert.Equal(new[] { BlockCatalog.GetBlockName(UnihanBlock.Unified), BlockCatalog.GetBlockName(UnihanBlock.ExtensionA), BlockCatalog.GetBlockName(UnihanBlock.ExtensionB) },
                new[] { list.Groups[0].Header, list.Groups[1].Header, list.Groups[2].Header });
            Assert.Equal(3, list.Groups.Count);
            Assert.Equal(new[] { "一", "丁", "永" }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Text(list.Groups[0].Items[i])));
            Assert.Equal("㐀", Text(list.Groups[1].Items[0]));
            Assert.Equal("𠀀", Text(list.Groups[2].Items[0]));

            // By flag: zero's own label first, then the number and its suffix; code point order inside.
            list.SetGrouping(1);
            // The headers are written as ResolveString returns them, "S" followed by the key; the
            // second header is the digit 1 followed by its suffix's string.
            Assert.Equal(new[] { "S1755085401", "1S1755085378" }, new[] { list.Groups[0].Header, list.Groups[1].Header });
            // Inside one flag group the code point order crosses block boundaries: 0x3400, 0x4E01,
            // 0x6C38, 0x20000.
            Assert.Equal(new[] { "㐀", "丁", "永", "𠀀" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => Text(list.Groups[0].Items[i])));
            Assert.Equal("一", Text(list.Groups[1].Items[0]));
        }
    }

    [Fact]
    public void CopyPutsSelectedCharactersOnClipboard()
    {
        using (Form form = new Form())
        using (CharacterListView list = MakeList(0x6C38, 0x5B57, 0x4E00))
        {
            form.Controls.Add(list);
            form.Show();
            // This selects 永 and 字 and leaves 一 unselected, so two objects are selected.
            foreach (ListViewItem item in list.Items)
                item.Selected = Text(item) != "一";
            // The clipboard is seeded with a one-character text, so a copy that does nothing would
            // not reach the expected lengths.
            Clipboard.SetText("-");
            list.CopySelectedText();
            // Both characters lie in the Basic Multilingual Plane and take one UTF-16 unit each.
            // The length can therefore equal the selected count of 2 only if nothing is copied
            // between them.
            Assert.Equal(list.GetSelectedObjects().Count, Clipboard.GetText().Length);
            Assert.Contains("永", Clipboard.GetText());
            Assert.Contains("字", Clipboard.GetText());

            // Ctrl+C takes the same path; with nothing selected the clipboard keeps its text.
            Message msg = new Message();
            // ProcessCmdKey is protected and is invoked with an empty Message; Ctrl+C must count
            // as handled even after the selection is cleared.
            MethodInfo key = typeof(CharacterListView).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            list.SelectedItems.Clear();
            Assert.True((bool)key.Invoke(list, new object[] { msg, Keys.C | Keys.Control }));
            Assert.Equal(2, Clipboard.GetText().Length);

            // A click copies only when the options say so.
            MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
            // Only item 2 is selected now, because the selection was cleared before the Ctrl+C
            // check.
            list.Items[2].Selected = true;
            click.Invoke(list, new object[] { EventArgs.Empty });
            // The clipboard still holds the two characters from the first copy, which shows that
            // this click did not copy.
            Assert.Equal(2, Clipboard.GetText().Length);
            list.GetSource().GetOptions().ListOptions.SetClickCopies(true);
            click.Invoke(list, new object[] { EventArgs.Empty });
            // Once click copying is switched on, the clipboard holds exactly the one selected
            // character.
            Assert.Equal(Text(list.Items[2]), Clipboard.GetText());
        }
    }

    [Fact]
    public void FilterHidesWhatItRejects()
    {
        using (CharacterListView list = MakeList(0x6C38, 0x5B57, 0x4E00))
        {
            // Filtering is switched on before the filter is set; the predicate rejects only 0x5B57
            // (字), which leaves 2 of the 3 objects visible.
            list.SetUseFiltering(true);
            list.SetFilter(new PredicateFilter(o => ((CodePoint)o).ToInt32() != 0x5B57));
            Assert.Equal(2, list.GetVisibleItems().Count);
            Assert.DoesNotContain(list.GetVisibleItems().Cast<CodePoint>(), p => p.ToInt32() == 0x5B57);
            // Setting a null filter brings all three objects back into Items.
            list.SetFilter(null);
            Assert.Equal(3, list.Items.Count);
        }
    }

    [Fact]
    public void GlyphPreviewDrawsTheCharacter()
    {
        GlyphSource settings = new GlyphSource();
        // The font size of 100 is larger than the 96-pixel preview; the pixel check below still
        // requires the glyph to stay inside it.
        settings.SetFontSize(100);
        using (GlyphPreview preview = new GlyphPreview { Size = new Size(96, 96) })
        using (Bitmap bitmap = new Bitmap(96, 96))
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            preview.SetSource(settings);
            preview.SetCodePoint(0x6C38);
            g.Clear(Color.White);
            // OnPaint is called directly with a Graphics on the bitmap, so the drawing can be
            // checked without showing the control.
            typeof(GlyphPreview).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(preview, new object[] { new PaintEventArgs(g, preview.ClientRectangle) });
            // A pixel counts as dark when its brightness is below 0.5. Dark pixels with x and y
            // both in 13..83 count as inner, and all others as edge. The test needs more than 100
            // inner pixels and no edge pixel at all.
            int inner = 0, edge = 0;
            for (int x = 0; x < 96; x++)
                for (int y = 0; y < 96; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        if (x > 12 && x < 84 && y > 12 && y < 84) inner++; else edge++;
                    }
            Assert.True(inner > 100);
            Assert.Equal(0, edge);

            // The private renderer field is a Component; its Disposed event shows whether
            // disposing the preview also disposes the renderer.
            bool released = false;
            ((System.ComponentModel.Component)typeof(GlyphPreview).GetField("renderer", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(preview)).Disposed += delegate { released = true; };
            preview.Dispose();
            Assert.True(released);
        }
    }

    [Fact]
    public void TileIsFramedWhenAChosenListHoldsItsCharacter()
    {
        GlyphSource settings = new GlyphSource();
        settings.SetFontSize(100);
        // Only 0x6C38 is set in the option; 0x4E00 is left unset.
        FilterOption<bool> chosen = new FilterOption<bool>("chosen", RangeTypes.FromBlocks<bool>(new[] { new IndexRange("u", 0x4E00, 0x5200) }));
        chosen.Set(0x6C38, true);
        GraphicsResources renderer = new GraphicsResources(settings);
        renderer.GetActiveFilters().Add(chosen);
        using (Bitmap bitmap = new Bitmap(64, 64))
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            // The pixel at (2, 32), two in from the left edge and halfway down, is where the frame
            // is checked. It stays white for the unset 0x4E00 and turns CornflowerBlue for 0x6C38.
            // The bitmap is not cleared between the two renders.
            renderer.Render(g, new Rectangle(0, 0, 64, 64), 0x4E00);
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(2, 32).ToArgb());
            renderer.Render(g, new Rectangle(0, 0, 64, 64), 0x6C38);
            Assert.Equal(Color.CornflowerBlue.ToArgb(), bitmap.GetPixel(2, 32).ToArgb());
        }
    }

    [Fact]
    public void OptionsDialogListsCheckAndEditThroughTheirBindings()
    {
        // The "N" format gives the GUID as 32 hex digits without hyphens. The folder holds the
        // settings file and the two dictionary files, and all of them are removed together at the
        // end.
        string folder = Path.Combine(Path.GetTempPath(), "lv-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        BlockSource source = new BlockSource(Path.Combine(folder, "settings.xml"), new List<DataFormatException>());
        foreach (string name in new[] { "a", "b" })
        {
            // Each dictionary file is created, saved and disposed before its path is added, so the
            // settings only point at a finished file on disk.
            DictionaryFile file = DictionaryFile.Create(Path.Combine(folder, name + ".hzx"), new PackageInfo(name, "", "", ""));
            file.Save();
            file.Dispose();
            source.GetContexts().AddFile(Path.Combine(folder, name + ".hzx"));
        }
        using (MainForm3 dialog = new MainForm3(null, source, false))
        {
            // The dialog is shown so that its lists and their controls exist before the fields are
            // read.
            dialog.Show();
            FieldInfo[] fields = typeof(MainForm3).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            // The fields are found by name among the non-public instance fields; First throws if a
            // name is not present.
            Func<string, object> field = name => fields.First(f => f.Name == name).GetValue(dialog);

            // The check box column shows and sets whether a file is enabled; the title follows.
            ItemListView files = (ItemListView)field("fileList");
            Assert.Equal(2, files.Items.Count);
            // The second file starts checked, that is enabled; unchecking it must write through to
            // its AppContext.
            Assert.True(files.Items[1].Checked);
            files.Items[1].Checked = false;
            Assert.False(((AppContext)files.GetItem(1)).IsEnabled());
            // The item's text ends with the string ResolveString gives for the disabled state's
            // key.
            Assert.EndsWith("S1755076499", files.Items[1].Text);

            // Editing a style's font: the dialog's editor starts and its value is written through.
            ItemListView styles = (ItemListView)field("styleList");
            TextStyle2 style = (TextStyle2)styles.GetItem(1);
            // Focusing the font column's cell on row 1 opens the cell editor. Single then requires
            // that exactly one ComboBox is among the list's controls.
            styles.FocusCell((ListItem)styles.Items[1], ((ListColumn)field("styleList_font")).Index);
            ComboBox editor = styles.Controls.OfType<ComboBox>().Single();
            editor.SelectedIndex = editor.Items.Count - 1;
            // The last font in the editor is committed, and it must reach both the TextStyle2
            // object and the text of sub-item 1 on that row.
            Assert.True(styles.CommitEdit());
            Assert.Equal(editor.Text, style.GetFontName());
            Assert.Equal(editor.Text, styles.Items[1].SubItems[1].Text);
            dialog.Close();
        }
        Directory.Delete(folder, true);
    }
}
