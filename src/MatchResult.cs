/// <summary>
/// Holds one match: an index that stays -1 until set, a column and a payload, all set only from
/// inside the assembly; GetValue returns the payload's value, or null when there is no payload.
/// </summary>
public sealed class MatchResult : ResultBase {
    private ListColumn column_;
    private Payload payload_;
    private int index_ = -1;

    public MatchResult() {}

    public int GetIndex() {
        return index_;
    }

    internal void SetIndex(int value) {
        index_ = value;
    }

    public ListColumn GetColumn() {
        return column_;
    }

    internal void SetColumn(ListColumn value) {
        column_ = value;
    }

    public Payload GetPayload() {
        return payload_;
    }

    internal void SetPayload(Payload value) {
        payload_ = value;
    }

    public object GetValue() {
        if (GetPayload() != null)
            return GetPayload().GetValue();
        return null;
    }
}
