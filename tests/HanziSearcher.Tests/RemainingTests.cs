using System.Windows.Forms;
using Xunit;

public class RemainingTests
{
    // The settings dialog's style list: Alt+Down commits the edited cell and edits the row below;
    // past the last row the edit goes on at the first; Escape ends it without a change.
    [Fact]
    public void KeyHandlerMovesTheCellEditDownAndWrapsToTheFirstRow()
    {
        string[][] rows = { new[] { "a" }, new[] { "b" }, new[] { "c" } };
        using (Form form = new Form())
        {
            ItemListView list = new ItemListView { View = View.Details, Dock = DockStyle.Fill };
            ListColumn name = new ListColumn { Text = "name", Width = 100 };
            Binding<string[]> binding = new Binding<string[]>(name);
            binding.SetGetter(delegate(string[] row) { return row[0]; });
            binding.SetSetter(delegate(string[] row, object value) { row[0] = (string)value; });
            list.GetListColumns().Add(name);
            list.GetColumnHeaders().Add(name);
            list.SetShowGroups(false);
            list.SetViewMode(ItemListView.ViewMode.Editable);
            form.Controls.Add(list);
            form.Show();
            list.SetObjects(rows);
            ListViewKeyHandler keys = new ListViewKeyHandler();

            list.FocusCell((ListItem)list.Items[1], 0);
            list.Controls[0].Text = "B";
            Assert.True(keys.ProcessKey(list, Keys.Alt | Keys.Down));
            Assert.Equal("B", rows[1][0]);
            Assert.True(list.Expanded);
            Assert.Same(list.Items[2], list.FocusState.GetItem());

            keys.ProcessKey(list, Keys.Alt | Keys.Down);
            Assert.Same(list.Items[0], list.FocusState.GetItem());

            list.Controls[0].Text = "x";
            keys.ProcessKey(list, Keys.Escape);
            Assert.False(list.Expanded);
            Assert.Equal("a", rows[0][0]);
            Assert.False(keys.ProcessKey(list, Keys.F2));
        }
    }
}
