/*
 * Packs a syllable into one 32-bit value as three indexes into string tables that each subclass
 * supplies: head in bits 0 to 3, body in bits 4 to 9 and tail in bits 10 to 15. The string setters
 * look text up and store its index, or an all-ones marker when the text is not listed. The getters
 * map an index back, giving empty text for a marker or for an index past the table's end.
 * Equality, ordering and hashing use only the packed value, so two syllables with the same indexes
 * are equal.
 */
using System;
using System.Collections.Specialized;

public abstract class SyllableBase : System.IComparable<SyllableBase>, System.IEquatable<SyllableBase> {
    public abstract SyllableBase CreateSyllable(int value);

    /// <summary>
    /// Starting from -1 sets every bit, so a new syllable reads 15, 63 and 63, which leaves all
    /// three parts unset.
    /// </summary>
    private BitVector32 data_ = new BitVector32(-1);

    protected SyllableBase() {}

    private static readonly BitVector32.Section headSection = BitVector32.CreateSection(15);
    private static readonly BitVector32.Section bodySection = BitVector32.CreateSection(63, headSection);
    private static readonly BitVector32.Section tailSection = BitVector32.CreateSection(63, bodySection);

    protected abstract string[] HeadTable { get; }

    protected abstract string[] BodyTable { get; }

    protected abstract string[] TailTable { get; }

    public virtual string GetBody() {
        var index = data_[bodySection];
        // 63 is the unset marker; an index below 63 that is past the table also gives empty text
        // instead of throwing.
        if (index == 63 || index >= BodyTable.Length)
            return string.Empty;
        return BodyTable[index];
    }

    public virtual void SetBody(string value) {
        // Empty text is replaced by the resolved placeholder string, so it maps to whatever
        // position the subclass gives that string.
        if (value.Length == 0)
            value = StringResolver.ResolveString(1755086401);

        int index = Array.IndexOf(BodyTable, value);
        if (index != -1) {
            data_[bodySection] = index;
            return;
        }
        // An unknown body is written to the console and stored as the 63 marker.
        Console.WriteLine(StringResolver.ResolveString(1755056898) + value);
        data_[bodySection] = 63;
    }

    public virtual string GetTail() {
        var index = data_[tailSection];
        if (index == 63 || index >= TailTable.Length)
            return string.Empty;
        return TailTable[index];
    }

    public virtual void SetTail(string value) {
        if (value.Length == 0)
            value = StringResolver.ResolveString(1755086401);

        int index = Array.IndexOf(TailTable, value);
        if (index != -1) {
            data_[tailSection] = index;
            return;
        }
        Console.WriteLine(StringResolver.ResolveString(1755056915) + value);
        data_[tailSection] = 63;
    }

    public virtual string GetHead() {
        var index = data_[headSection];
        // The head section holds at most 15, so the length check does the work here: an unset 15
        // gives empty text whenever the table has fewer than 16 entries.
        if (index == 63 || index >= HeadTable.Length)
            return string.Empty;
        return HeadTable[index];
    }

    protected virtual void SetHead(string value) {
        int index = Array.IndexOf(HeadTable, value);
        if (index != -1) {
            data_[headSection] = index;
            return;
        }
        Console.WriteLine(StringResolver.ResolveString(1755057120) + value);
        data_[headSection] = 15;
    }

    public byte GetBodyIndex() {
        return (byte)data_[bodySection];
    }

    public void SetBodyIndex(byte value) {
        data_[bodySection] = value;
    }

    public byte GetTailIndex() {
        return (byte)data_[tailSection];
    }

    public void SetTailIndex(byte value) {
        data_[tailSection] = value;
    }

    public byte GetHeadIndex() {
        return (byte)data_[headSection];
    }

    public void SetHeadIndex(byte value) {
        data_[headSection] = value;
    }

    public int GetRawValue() {
        return data_.Data;
    }

    public static T CreateFromValue<T>(int data) where T : SyllableBase, new() {
        T val = new T();
        val.data_ = new BitVector32(data);
        return val;
    }

    public bool IsComplete() {
        return GetBodyIndex() != 63 && GetTailIndex() != 63;
    }

    public int CompareTo(SyllableBase other) {
        // When the bits above 15 match, the tail bits weigh most, so syllables sort by tail, then
        // by body, then by head.
        return data_.Data.CompareTo(other.data_.Data);
    }

    public bool Equals(SyllableBase other) {
        return data_.Data == other.data_.Data;
    }

    public static bool operator ==(SyllableBase a, SyllableBase b) {
        return ReferenceEquals(a, null) || ReferenceEquals(b, null) ? ReferenceEquals(a, b) : a.GetRawValue() == b.GetRawValue();
    }

    public static bool operator !=(SyllableBase a, SyllableBase b) {
        return !(a == b);
    }

    public override int GetHashCode() {
        return GetRawValue();
    }

    public override bool Equals(object obj) {
        var other = obj as SyllableBase;
        return !ReferenceEquals(other, null) && Equals(other);
    }
}
