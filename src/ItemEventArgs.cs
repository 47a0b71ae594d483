/// <summary>
/// Event data for one list entry in one column: the column, a target control, a bounds rectangle,
/// the entry and its column index. The constructor reads the entry's tag twice, storing it once as
/// the key and once through the column's MapKey as the mapped key, so both are fixed at
/// construction. Handlers can set Handled, TargetControl and a separate tag slot.
/// </summary>
public sealed class ItemEventArgs : System.EventArgs {
    public bool Handled;
    public System.Windows.Forms.Control TargetControl;
    private ListColumn source;
    private object key;
    private ListItem entry;
    private object tag;
    private int columnIndex;
    private object mappedKey;
    private System.Drawing.Rectangle bounds;
    public ItemEventArgs(ListColumn source, System.Windows.Forms.Control targetControl, System.Drawing.Rectangle bounds, ListItem entry, int columnIndex) {
        TargetControl = targetControl;
        this.source = source;
        this.bounds = bounds;
        this.entry = entry;
        key = entry.GetTag();
        this.columnIndex = columnIndex;
        mappedKey = source.MapKey(entry.GetTag());
    }
    public ListColumn GetSource() {
        return source;
    }
    public object GetKey() {
        return key;
    }
    public ListItem GetEntry() {
        return entry;
    }
    public object GetTag() {
        return tag;
    }
    public void SetTag(object value) {
        tag = value;
    }
    public int GetColumnIndex() {
        return columnIndex;
    }
    public object GetMappedKey() {
        return mappedKey;
    }
    public System.Drawing.Rectangle GetBounds() {
        return bounds;
    }
}
