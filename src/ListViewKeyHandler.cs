/*
 * Maps key combinations to editing and navigation actions on an ItemListView. Escape cancels the
 * edit, Return commits it, and Tab and Alt+arrows move focus across focusable columns or items.
 * Two maps are kept: an action per key, and a mode per key that decides what happens at a row or
 * column edge. Both are filled lazily with defaults. ProcessKey stores the list view on the
 * instance before dispatching, and every helper reads it back through GetListView, so the helpers
 * rely on ProcessKey having run. An unbound key returns false so the caller can handle it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Represents API for controlling of the keyboard readers.
/// </summary>
public sealed class ListViewKeyHandler
{
    ItemListView listView;
    IDictionary<Keys, KeyAction> keyActions;
    IDictionary<Keys, KeyMode> keyModes;

    public ListViewKeyHandler()
    {
    }

    public void BindKey(Keys key, KeyAction actionType, KeyMode mode)
    {
        // The getters fill in the defaults first, so a binding overrides a default rather than
        // replacing the whole map.
        GetKeyActions()[key] = actionType;
        GetKeyModes()[key] = mode;
    }

    public bool ProcessKey(ItemListView listView, Keys keyData)
    {
        if (listView == null)
            throw new System.ArgumentNullException("listView");

        KeyAction actionType;
        if (!GetKeyActions().TryGetValue(keyData, out actionType))
            return false;

        SetListView(listView);

        switch (actionType)
        {
            case KeyAction.Escape:
                NavigateBackward();
                break;
            case KeyAction.Hotkey:
                NavigateForward();
                break;
            case KeyAction.PreviousColumn:
            case KeyAction.NextColumn:
                MoveAcrossColumns(keyData, actionType);
                break;
            case KeyAction.PreviousItem:
            case KeyAction.NextItem:
                CycleFocusableItem(keyData, actionType);
                break;
            // KeyAction.None consumes the key while doing nothing.
            case KeyAction.None:
                break;
            default:
                return HandleUnmappedKey(keyData, actionType);
        }

        return true;
    }

    /// <summary>
    /// Gets the window bound to this instance.
    /// </summary>
    protected ItemListView GetListView()
    {
        return listView;
    }

    protected void SetListView(ItemListView value)
    {
        listView = value;
    }

    protected ListItem GetFocusedItem()
    {
        return GetListView().FocusState.GetItem();
    }

    protected int GetFocusedIndex()
    {
        return GetListView().FocusState.GetColumnIndex();
    }

    protected IDictionary<Keys, KeyAction> GetKeyActions()
    {
        // InitializeKeyMaps replaces both maps. A map set through its setter is therefore lost if
        // the other map is still null when it is first read.
        if (keyActions == null)
            InitializeKeyMaps();
        return keyActions;
    }

    protected void SetKeyActions(IDictionary<Keys, KeyAction> value)
    {
        keyActions = value;
    }

    protected IDictionary<Keys, KeyMode> GetKeyModes()
    {
        if (keyModes == null)
            InitializeKeyMaps();
        return keyModes;
    }

    protected void SetKeyModes(IDictionary<Keys, KeyMode> value)
    {
        keyModes = value;
    }

    protected void InitializeKeyMaps()
    {
        keyActions = new Dictionary<Keys, KeyAction>();
        keyActions[Keys.Escape] = KeyAction.Escape;
        keyActions[Keys.Return] = KeyAction.Hotkey;

        keyActions[Keys.Tab] = KeyAction.NextColumn;
        keyActions[Keys.Shift | Keys.Tab] = KeyAction.PreviousColumn;
        keyActions[Keys.Alt | Keys.Left] = KeyAction.PreviousColumn;
        keyActions[Keys.Alt | Keys.Right] = KeyAction.NextColumn;
        keyActions[Keys.Alt | Keys.Up] = KeyAction.PreviousItem;
        keyActions[Keys.Alt | Keys.Down] = KeyAction.NextItem;

        keyModes = new Dictionary<Keys, KeyMode>();
        keyModes[Keys.Tab] = KeyMode.Wrap;
        keyModes[Keys.Shift | Keys.Tab] = KeyMode.Wrap;
        keyModes[Keys.Alt | Keys.Left] = KeyMode.Wrap;
        keyModes[Keys.Alt | Keys.Right] = KeyMode.Wrap;
        keyModes[Keys.Alt | Keys.Up] = KeyMode.Continue;
        keyModes[Keys.Alt | Keys.Down] = KeyMode.Continue;
    }

    protected void NavigateForward()
    {
        GetListView().CommitEdit();
    }

    protected void NavigateBackward()
    {
        GetListView().CancelEdit();
    }

    protected bool HandleUnmappedKey(Keys keyData, KeyAction actionType)
    {
        return false;
    }

    protected void CycleFocusableItem(Keys keyData, KeyAction actionType)
    {
        // If the edit cannot be committed, focus stays where it is.
        if (!GetListView().CommitEdit())
            return;

        ListItem item = GetFocusedItem();
        int column = GetFocusedIndex();
        bool backward = actionType == KeyAction.PreviousItem;
        // Focus stays in the same column on the adjacent item when one exists; the modes below
        // apply only at the first or last item.
        ListItem next = GetAdjacentItem(item, backward);
        if (next != null)
        {
            SelectItem(next, column);
            return;
        }

        KeyMode mode = KeyMode.Wrap;
        GetKeyModes().TryGetValue(keyData, out mode);
        switch (mode)
        {
            case KeyMode.Activate:
                GetListView().CommitEdit();
                return;
            case KeyMode.Wrap:
                next = GetAdjacentItem(null, backward);
                SelectItem(next, column);
                return;
            case KeyMode.Continue:
                List<ListColumn> columns = GetFocusableColumns();
                // A column that is not focusable counts as position 0. With 3 focusable columns,
                // going forward from position 2 gives (2+1)%3 = 0, and going backward from 0 gives
                // (3+0-1)%3 = 2.
                int index = Math.Max(0, columns.IndexOf(GetListView().GetColumn(column)));
                if (backward)
                    index = (columns.Count + index - 1) % columns.Count;
                else
                    index = (index + 1) % columns.Count;
                column = columns[index].Index;
                next = GetAdjacentItem(null, backward);
                SelectItem(next, column);
                return;
            default:
                return;
        }
    }

    protected void MoveAcrossColumns(Keys keyData, KeyAction actionType)
    {
        if (!GetListView().CommitEdit())
            return;

        // Column movement works only in Details view.
        if (GetListView().View != View.Details)
            return;

        List<ListColumn> columns = GetFocusableColumns();
        ListItem item = GetFocusedItem();
        int index = Math.Max(0, columns.IndexOf(GetListView().GetColumn(GetFocusedIndex())));
        bool backward = actionType == KeyAction.PreviousColumn;

        // The mode matters only when moving past the first or last focusable column.
        if (backward && index == 0 || !backward && index == columns.Count - 1)
        {
            KeyMode mode = KeyMode.Wrap;
            GetKeyModes().TryGetValue(keyData, out mode);
            switch (mode)
            {
                case KeyMode.None:
                    return;
                case KeyMode.Activate:
                    NavigateForward();
                    return;
                case KeyMode.Wrap:
                case KeyMode.WrapToNextItem:
                    if (mode == KeyMode.WrapToNextItem)
                        item = ResolveItemOrFirst(item, backward && index == 0);
                    // For example, with 4 focusable columns, Tab at position 3 goes to position 0
                    // and Shift+Tab at position 0 goes to position 3. A mode without a case here
                    // leaves the index unchanged.
                    index = backward ? columns.Count - 1 : 0;
                    break;
            }
        }
        else if (backward)
        {
            index--;
        }
        else
        {
            index++;
        }

        SelectItem(item, columns[index].Index);
    }

    protected void SelectItem(ListItem item, int column)
    {
        // Reselecting the focused cell does nothing.
        if (ReferenceEquals(GetFocusedItem(), item) && GetFocusedIndex() == column)
            return;

        // The row is scrolled into view before the cell takes focus.
        GetListView().EnsureVisible(item.Index);
        GetListView().FocusCell(item, column);
    }

    protected ListItem GetAdjacentItem(ListItem item, bool backward)
    {
        if (!backward)
            return GetListView().GetNextItem(item);
        return GetListView().GetPreviousItem(item);
    }

    protected ListItem ResolveItemOrFirst(ListItem item, bool backward)
    {
        // When there is no item next to this one, it starts again from a null item in the same
        // direction.
        return GetAdjacentItem(item, backward) ?? GetAdjacentItem(null, backward);
    }

    /// <summary>
    /// Positions in this list are not column indexes. For example, if columns 0, 2 and 3 are
    /// focusable, position 1 refers to column Index 2, and Index is what gets passed to FocusCell.
    /// </summary>
    protected List<ListColumn> GetFocusableColumns()
    {
        List<ListColumn> columns = new List<ListColumn>();
        foreach (ListColumn column in GetListView().GetColumnHeaders())
        {
            if (column.IsFocusable())
                columns.Add(column);
        }
        return columns;
    }
}
