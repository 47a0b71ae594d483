// Puts the program's public controls and components that none of its windows uses on one form:
// CaretTextBox, StyledComponent, LinkStyler and ListBinder (filling an ItemListView).
using System;
using System.Drawing;
using System.Windows.Forms;

static class Program
{
	[STAThread]
	static void Main()
	{
		Application.EnableVisualStyles();
		Form form = new Form { Text = "HanziSearcher controls", ClientSize = new Size(320, 250) };

		CaretTextBox input = new CaretTextBox { Bounds = new Rectangle(10, 10, 300, 26), BackColor = Color.White };
		input.SetMaxLength(8);
		input.Text = "汉字";

		StyledComponent style = new StyledComponent();
		style.SetFont(new Font(FontFamily.GenericSansSerif, 16f));
		style.SetForeColor(Color.DarkRed);
		// The label copies the font and colour at this point, so later changes to style do not
		// reach it.
		Label sample = new Label { Text = "字体", Bounds = new Rectangle(10, 44, 300, 30), Font = style.GetFont(), ForeColor = style.GetForeColor() };

		LinkStyler links = new LinkStyler();
		LinkLabel link = new LinkLabel { Text = "unicode.org", Bounds = new Rectangle(10, 80, 300, 20) };
		link.LinkColor = links.GetLinkStyle().GetForeColor();
		link.VisitedLinkColor = links.GetVisitedStyle().GetForeColor();
		link.Cursor = links.GetLinkCursor();
		// Only marks the link visited so it takes the visited colour; nothing is opened.
		link.LinkClicked += delegate { link.LinkVisited = true; };

		ItemListView list = new ItemListView { View = View.Details, FullRowSelect = true, HideSelection = false, Bounds = new Rectangle(10, 108, 300, 132) };
		ListColumn column = new ListColumn { Text = "Character", Width = 120 };
		// The column shows each string item as itself.
		new Binding<string>(column).SetGetter(delegate(string item) { return item; });
		// The column is added both to the list's own columns and to its header collection.
		list.GetListColumns().Add(column);
		list.GetColumnHeaders().Add(column);
		list.SetShowGroups(false);

		ListBinder binder = new ListBinder();
		binder.SetDataView(list);
		binder.SetBoundList(new[] { "一", "二", "三" });
		binder.SetDataValue("二");
		binder.BindItems();

		form.Controls.AddRange(new Control[] { input, sample, link, list });
		Application.Run(form);
	}
}
