// Stand-in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System.Windows.Forms;

public class ListColumn : ColumnHeader
{
}

public class ResultListView : ListView
{
}
