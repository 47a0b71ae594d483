/*
 * Shows code points as tiles, each displaying its character, and groups them by block or by flag
 * value. SetSource sizes the tiles from the source's sort-mode setting. It also creates the
 * GraphicsResources on first use, installs it as the entry provider, and reloads it on later
 * calls. SetGrouping swaps the column's formatter, key selector and comparer. The result handler
 * then passes that comparer to each result source as its secondary comparer. Ctrl+C, or a click
 * when the options allow it, joins the selected items' column texts and copies them through a
 * hidden RichTextBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dict;

public sealed partial class CharacterListView : ItemListView
{
	#region Auto-Generated Code

	IContainer components;

	public CharacterListView()
		: base()
	{
		// Creates the container that Dispose releases.
		this.InitializeComponent();

		// Add the column
		this.GetListColumns().Add( this.codePointColumn );
		// The one column is registered both as a list column and as a header, so it supplies text
		// and a header.
		this.GetColumnHeaders().AddRange( new ColumnHeader[] { this.codePointColumn } );
		this.SetHideSelection( false );

		this.Name = StringResolver.ResolveString(1755079052);
		this.OwnerDraw = true;
		this.UseCompatibleStateImageBehavior = false;

		// TileSize is not set here; SetSource and RefreshTileSize compute it from the source's
		// settings.
		this.SetView( View.Tile );

		// Add event listeners
		this.AddClickHandler( this.CharacterListView_Click );
		// This handler only forwards the stored comparer, so the order of results depends on
		// SetComparer or SetGrouping having run.
		this.AddResultHandler( this.CharacterListView_SortResults );

		// Prepare the hidden RichTextBox
		this.fakeRTB.Visible = false;

		this.codePointColumn.Text = StringResolver.ResolveString(1755070945);
		this.codePointColumn.SetWidth( 80 );
		this.codePointColumn.SetFormatter( FormatBlockName );

		// Each CodePoint item gets its displayed text from CharacterOf and its group key from
		// BlockOf, which FormatBlockName turns into the group's heading.
		Binding<CodePoint> binding = new Binding<CodePoint>( this.codePointColumn );
		binding.SetGetter( CharacterOf );
		binding.SetKeySelector( BlockOf );
	}

	protected override void Dispose( bool disposing )
	{
		if (disposing && ( this.components != null ))
		{
			this.components.Dispose();
		}

		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}

	#endregion

	#region Fields

	ListColumn codePointColumn = new ListColumn();
	RichTextBox fakeRTB = new RichTextBox();
	BlockSource source;
	/// <summary>
	/// Stays null until SetComparer or SetGrouping runs; while it is null, results keep the
	/// ordering they already have.
	/// </summary>
	IComparer<ListItem> comparer;
	GraphicsResources provider;

	#endregion

	#region CharacterListView Implementation

	public IComparer<ListItem> GetComparer()
	{
		return this.comparer;
	}

	public void SetComparer( IComparer<ListItem> value )
	{
		this.comparer = value;
	}

	public BlockSource GetSource()
	{
		return this.source;
	}

	public void SetSource( BlockSource value )
	{
		this.source = value;
		// Recomputed on every source change because the sort mode that picks the size lives in the
		// source's settings.
		this.TileSize = this.GetTileSize();

		// Only the first source creates the provider from its settings; later calls keep the same
		// instance and only call Reload on it.
		if (this.GetProvider() == null)
		{
			this.SetProvider( new GraphicsResources( this.source.GetSettings() ) );
			this.SetEntryProvider( this.GetProvider() );
		}
		else
		{
			this.GetProvider().Reload();
		}
	}

	public ListColumn GetColumn()
	{
		return this.codePointColumn;
	}

	internal GraphicsResources GetProvider()
	{
		return this.provider;
	}

	private void SetProvider( GraphicsResources value )
	{
		this.provider = value;
	}

	// Updates the tile size and reloads the provider
	internal void RefreshTileSize()
	{
		this.TileSize = this.GetTileSize();

		if (this.GetProvider() != null)
		{
			this.GetProvider().Reload();
		}
	}

	private Size GetTileSize()
	{
		// 80 px covers Standard, a null source and any mode not listed; Smaller, for example,
		// gives 48x48 tiles.
		int	px = 80;

		if (this.source != null)
		{
			switch (this.source.GetSettings().GetSortMode())
			{
				case SortMode.Standard:
				{
					break;
				}
				case SortMode.Small:
				{
					px = 64;
					break;
				}
				case SortMode.Smaller:
				{
					px = 48;
					break;
				}
				case SortMode.Large:
				{
					px = 96;
					break;
				}
				case SortMode.Larger:
				{
					px = 128;
					break;
				}
			}
		}

		return new Size( px, px );
	}

	internal string[] GetItemTexts()
	{
		IList selitems = this.GetSelectedObjects();
		// One text per selected object, in selection order; with nothing selected the array is
		// empty.
		string[] chars = new string[selitems.Count];

		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = this.codePointColumn.GetText( selitems[i] );
		}

		return chars;
	}

	protected override bool ProcessCmdKey( ref Message msg, Keys keydata )
	{
		// This is an exact match, so Ctrl+Shift+C goes to the base class; returning true marks the
		// key as handled.
		if (keydata == (Keys.C | Keys.Control))
		{
			this.CopySelectedText();
			
			return true;
		}
		else
		{
			return base.ProcessCmdKey( ref msg, keydata );
		}
	}

	internal void CopySelectedText()
	{
		// The texts are joined with no separator, so selected items showing "A" and "B" become
		// "AB".
		this.fakeRTB.Text = string.Join( string.Empty, this.GetItemTexts() );

		// With an empty selection this returns before Copy, leaving the clipboard untouched.
		if (fakeRTB.Text.Length == 0)
		{
			return;
		}

		// Copy takes only the selected text, so the whole text must be selected first.
		this.fakeRTB.SelectAll();
		this.fakeRTB.Copy();
	}

	#endregion

	/// <summary>
	/// Kind 0 groups by block with CodePointComparer, and kind 1 groups by flag with FlagComparer.
	/// Any other value returns early, changing nothing and skipping RefreshView.
	/// </summary>
	internal void SetGrouping( int kind )
	{
		ListColumn col = this.GetColumn();

		switch (kind)
		{
			case 0:
			{
				col.SetFormatter( FormatGroupName );

				Binding<CodePoint> binding = new Binding<CodePoint>( col );
				binding.SetKeySelector( GroupBlockOf );

				this.SetComparer( new CodePointComparer() );
				
				break;
			}
			case 1:
			{
				col.SetFormatter( FormatFlag );

				Binding<CodePoint> binding = new Binding<CodePoint>( col );
				binding.SetKeySelector( FlagOf );

				this.SetComparer( new FlagComparer() );
				
				break;
			}
			default:
			{
				return;
			}
		}

		this.RefreshView();
	}

	#region Event/Delegate Handlers

	// Copy the selection if clicking is set to copy
	private void CharacterListView_Click( object sender, EventArgs e )
	{
		if (this.GetSource().GetOptions().ClickCopies())
			this.CopySelectedText();
	}

	// Sort the results with the stored comparer
	private void CharacterListView_SortResults( object sender, ResultEventArgs e )
	{
		// A null comparer leaves the result source's secondary comparer as it was.
		if (this.GetComparer() != null)
		{
			e.GetSource().SetSecondaryComparer( this.GetComparer() );
		}
	}

	#region Formatters

	private static string FormatBlockName( object val )
	{
		return BlockCatalog.GetBlockName( (UnihanBlock) val );
	}

	private static object CharacterOf( CodePoint point )
	{
		return char.ConvertFromUtf32( point.ToInt32() );
	}

	private static object BlockOf( CodePoint point )
	{
		return BlockCatalog.GetBlock( point.ToInt32() );
	}

	private static string FormatGroupName( object val )
	{
		return BlockCatalog.GetBlockName( (UnihanBlock) val );
	}

	private static object GroupBlockOf( CodePoint point )
	{
		return BlockCatalog.GetBlock( point.ToInt32() );
	}

	private static string FormatFlag( object val )
	{
		// The unboxing needs the exact byte that FlagOf returns. Zero gets its own label;
		// otherwise the number is followed by a suffix, so 3 becomes "3" plus that string.
		byte n = (byte) val;

		if (n == 0)
			return StringResolver.ResolveString(1755085401);

		return n + StringResolver.ResolveString(1755085378);
	}

	private static object FlagOf( CodePoint point )
	{
		return ResourceData.GetFlag( point.ToInt32() );
	}

	#endregion

	#endregion

	#region Nested Types

	internal sealed partial class CodePointComparer : IComparer<ListItem>
	{
		public int Compare( ListItem x, ListItem y )
		{
			// Both tags must be CodePoints; the ordering itself comes from CompareCodes on their
			// integer values.
			return CompareCodes( ( x.GetTag() as CodePoint ).ToInt32(), ( y.GetTag() as CodePoint ).ToInt32() );
		}
	}

	internal sealed class FlagComparer : IComparer<ListItem>
	{
		public int Compare( ListItem x, ListItem y )
		{
			int left = ( x.GetTag() as CodePoint ).ToInt32();
			int right = ( y.GetTag() as CodePoint ).ToInt32();

			byte leftFlag = ResourceData.GetFlag( left );
			// Flags are compared first, so a flag of 1 sorts before a flag of 2 whatever the code
			// points. Equal flags fall back to code-point order.
			int cmpFlags = leftFlag.CompareTo( ResourceData.GetFlag( right ) );

			if (cmpFlags != 0)
				return cmpFlags;

			return CodePointComparer.CompareCodes( left, right );
		}
	}

	#endregion
}
