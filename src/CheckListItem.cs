using System.Windows.Forms;

/// <summary>
/// originalState stays fixed, while state can be changed by handlers through SetState.
/// </summary>
public sealed class CheckListItem : ValidationEventArgs {
    private ListColumn node_;
    private ListItem entry_;
    private CheckState originalState_, state_;
    private int index_;

    public CheckListItem(ListColumn node, ListItem entry, int index, CheckState originalState, CheckState state) {
        node_ = node;
        entry_ = entry;
        index_ = index;
        originalState_ = originalState;
        state_ = state;
    }

    public ListColumn GetNode() {
        return node_;
    }

    public object GetEntryValue() {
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
