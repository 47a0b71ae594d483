/*
 * A hashable value key made of an int and a byte; two keys are equal when both parts match.
 */
using System;

struct PackedKey : IEquatable<PackedKey>
{
    int baseLocation;

    byte fragment;

    public PackedKey(int baseLocation, byte fragment)
    {
        this.baseLocation = baseLocation;
        this.fragment = fragment;
    }

    public int GetCode()
    {
        return baseLocation;
    }

    public byte GetTag()
    {
        return fragment;
    }

    public bool Equals(PackedKey other)
    {
        return this.baseLocation == other.baseLocation &&
            this.fragment == other.fragment;
    }

    public override bool Equals(object obj)
    {
        return obj is PackedKey && Equals((PackedKey)obj);
    }

    public override int GetHashCode()
    {
        // For example, code 0x12345 with tag 7 gives (0x23450000 ^ 7) | 0x1 = 0x23450007.
        return ((baseLocation << 16) ^ fragment) | (baseLocation >> 16);
    }

}
