/*
 * A validated Unicode code point paired with a flag value from 0 to 3, packed into one int as
 * codePoint << 3 | flags. Equality, hashing and ordering all compare the packed int. Ordering is
 * therefore by code point first and by flags second.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

[DebuggerStepThrough]
internal struct TaggedCodePoint : IEqualityComparer<TaggedCodePoint>, IEquatable<TaggedCodePoint>, IComparable<TaggedCodePoint>
{
    private byte flags;
    private int codePoint;

    public TaggedCodePoint(byte flags, int codePoint)
    {
        if (!CodePointParser.IsValidCodePoint(codePoint))
            throw new InvalidCodePointException(StringResolver.ResolveString(1755066594));
        // Packing leaves three bits for flags, but only 0 to 3 are accepted. A packed value whose
        // low bits hold 4 to 7 therefore throws in FromPacked.
        if (flags > 3)
            throw new InvalidCodePointException(StringResolver.ResolveString(1755111568));

        this.codePoint = codePoint & 0x1FFFFF;
        this.flags = flags;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public int GetCodePoint()
    {
        return codePoint;
    }

    public string GetCharacterString()
    {
        return char.ConvertFromUtf32(codePoint);
    }

    public int ToPacked()
    {
        // For example, code point 0x4E00 with flags 2 packs to 0x27000 | 2 = 0x27002. The largest
        // code point, 0x10FFFF, packs to 0x87FFF8, so the packed value never goes negative.
        return codePoint << 3 | flags;
    }

    public static TaggedCodePoint FromPacked(int packed)
    {
        // This reverses ToPacked: 0x27002 gives flags 2 and code point 0x4E00. It goes through the
        // constructor, so invalid parts throw.
        return new TaggedCodePoint((byte)(packed & 7), packed >> 3 & 0x1FFFFF);
    }

    /// <summary>
    /// The two casts are not inverses. An int cast in is a bare code point with flags 0, but the
    /// cast back out gives the packed form, so 0x4E00 comes back as 0x27000.
    /// </summary>
    public static explicit operator TaggedCodePoint(int codePoint)
    {
        return new TaggedCodePoint(0, codePoint);
    }

    public static explicit operator int(TaggedCodePoint value)
    {
        return value.ToPacked();
    }

    public static bool operator ==(TaggedCodePoint left, TaggedCodePoint right)
    {
        return left.ToPacked() == right.ToPacked();
    }

    public static bool operator !=(TaggedCodePoint left, TaggedCodePoint right)
    {
        return !(left.ToPacked() == right.ToPacked());
    }

    public override bool Equals(object obj)
    {
        return obj is TaggedCodePoint && ToPacked() == ((TaggedCodePoint)obj).ToPacked();
    }

    public override int GetHashCode()
    {
        return ToPacked();
    }

    bool IEqualityComparer<TaggedCodePoint>.Equals(TaggedCodePoint x, TaggedCodePoint y)
    {
        return x.ToPacked() == y.ToPacked();
    }

    int IEqualityComparer<TaggedCodePoint>.GetHashCode(TaggedCodePoint obj)
    {
        return obj.ToPacked();
    }

    bool IEquatable<TaggedCodePoint>.Equals(TaggedCodePoint other)
    {
        return ToPacked() == other.ToPacked();
    }

    int IComparable<TaggedCodePoint>.CompareTo(TaggedCodePoint other)
    {
        // Because flags sit in the low bits, a higher code point always sorts later whatever its
        // flags.
        return ToPacked().CompareTo(other.ToPacked());
    }
}
