/*
 * Describes a pending check-state change of one cell: the column, the row item, the index, the
 * state before the change and the proposed state. SetState lets a handler replace the proposed
 * state while the original state stays fixed.
 */
using System.Windows.Forms;

public sealed class SubItemCheckingEventArgs : ValidationEventArgs {
    private ListColumn column_;
    private ListItem entry_;
    private CheckState originalState_, state_;
    private int index_;

    public SubItemCheckingEventArgs(ListColumn column, ListItem entry, int index, CheckState originalState, CheckState state) {
        column_ = column;
        entry_ = entry;
        index_ = index;
        originalState_ = originalState;
        state_ = state;
    }

    public ListColumn GetColumn() {
        return column_;
    }

    public object GetEntryValue() {
        // Returns the row item's tag, so a null entry makes this call throw.
        return entry_.GetTag();
    }

    public ListItem GetEntry() {
        return entry_;
    }

    public CheckState GetOriginalState() {
        return originalState_;
    }

    public CheckState GetState() {
        return state_;
    }

    public void SetState(CheckState value) {
        state_ = value;
    }

    public int GetIndex() {
        return index_;
    }
}
