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
            // The load handler is called directly: shown, the dialog closes when its load stops at the
            // file dialog's filter token (issue 6); the style list is set up before that line.
            dialog.CreateControl();
            try { typeof(MainForm3).GetMethod("OnFormLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null }); } catch (TargetInvocationException) { }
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
            Assert.True(styles.Expanded);

            Assert.True(Key(dialog, Keys.Escape));
            Assert.False(styles.Expanded);
            Assert.False(Key(dialog, Keys.Alt | Keys.Down));
        }
        Directory.Delete(folder, true);
    }
}
