using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class RemainingTests
{
    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static bool Key(MainForm3 dialog, Keys keys)
    {
        Message msg = Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero);
        object[] args = { msg, keys };
        return (bool)typeof(MainForm3).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, args);
    }

    // The settings dialog's style list: while a font cell is edited, Alt+Down edits the row below and,
    // past the last row, the first one; Escape ends the edit; with no edit the keys are the dialog's.
    [Fact]
    public void StyleListKeysMoveTheFontEditDownAndWrapToTheFirstRow()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        BlockSource source = new BlockSource(Path.Combine(folder, "settings.xml"), new List<DataFormatException>());
        using (MainForm3 dialog = new MainForm3(null, source, false))
        {
            dialog.Show();
            ItemListView styles = Field<ItemListView>(dialog, "styleList");
            int font = Field<ListColumn>(dialog, "styleList_font").Index;
            int last = styles.Items.Count - 1;
            Assert.True(last > 0);

            styles.FocusCell((ListItem)styles.Items[last - 1], font);
            ComboBox editor = (ComboBox)styles.Controls[0];
            editor.SelectedIndex = editor.Items.Count - 1;
            Assert.True(Key(dialog, Keys.Alt | Keys.Down));
            Assert.Equal(editor.Text, ((TextStyle2)((ListItem)styles.Items[last - 1]).GetTag()).GetFontName());
            Assert.Same(styles.Items[last], styles.FocusState.GetItem());
            Assert.True(Key(dialog, Keys.Alt | Keys.Down));
            Assert.Same(styles.Items[0], styles.FocusState.GetItem());
            Assert.True(styles.IsCellEditing);

            Assert.True(Key(dialog, Keys.Escape));
            Assert.False(styles.IsCellEditing);
            Assert.False(Key(dialog, Keys.Alt | Keys.Down));
            dialog.Close();
        }
        Directory.Delete(folder, true);
    }

    // Characters typed into the caret text box stop at its maximum length; Backspace still removes one.
    [Fact]
    public void CaretTextBoxKeepsToItsMaximumLength()
    {
        using (Form form = new Form())
        {
            CaretTextBox box = new CaretTextBox();
            form.Controls.Add(box);
            form.Show();
            box.Focus();
            box.SetMaxLength(3);
            MethodInfo mnemonic = typeof(CaretTextBox).GetMethod("ProcessMnemonic", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in "汉字ab\bc")
                Assert.True((bool)mnemonic.Invoke(box, new object[] { c }));
            Assert.Equal("汉字c", box.Text);
        }
    }

    // A U+ escape or numeric entity naming a surrogate or a value past U+10FFFF gives null; numerals
    // take the formal digits and the units of the script asked for.
    [Fact]
    public void CodeEscapesAndChineseNumerals()
    {
        Assert.Equal("\U00020000", NumberText.ParseUnicodeEscape("U+20000"));
        Assert.Null(NumberText.ParseUnicodeEscape("U+D800"));
        Assert.Null(NumberText.ParseUnicodeEscape("U+110000"));
        Assert.Null(NumberText.DecodeNumericEntity("&#xDFFF;"));
        Assert.Null(NumberText.DecodeNumericEntity("&#1114112;"));
        Assert.Equal("陆", NumberText.ToNumeralText(6, NumberFormatOptions.IsFormal));
        Assert.Equal("二億", NumberText.ToNumeralText(200000000, NumberFormatOptions.IsTraditional));
    }
}
