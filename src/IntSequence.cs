/*
 * Holds a singly linked chain of integers and reads and writes it to a BinaryStream in a compact
 * form. On write, a shape code is chosen from the chain length: one, two, three, or more nodes.
 * For two or three nodes the values are sorted and written as the first value followed by the gaps
 * between neighbours. On read, the chain is rebuilt by adding each gap to the previous value. The
 * shape code is either written in front of the values or kept by the caller and passed to the
 * constructor that takes it.
 */
using System;
using System.Collections.Generic;

internal sealed partial class IntSequence : IBinarySerializable {

    #region Private Fields
    private int code;
    /// <summary>
    /// Next node in the chain; null marks the last node.
    /// </summary>
    private IntSequence next;
    #endregion

    #region Constructor

    public IntSequence(int code) {
        this.code = code;
    }

    public IntSequence(int code, IntSequence next) {
        this.code = code;
        this.next = next;
    }

    internal IntSequence(BinaryStream surrogate) {
        ((IBinarySerializable)this).Read(surrogate);
    }

    internal IntSequence(BinaryStream surrogate, TypeCodes.CompressionCode shapeType) {
        ReadCompressed(surrogate, shapeType);
    }

    #endregion

    #region Public Methods

    public int GetValue() {
        return code;
    }

    public bool HasNext() {
        return next != null;
    }

    public IntSequence GetNext() {
        return next;
    }

    /// <summary>
    /// Returns false for a null node and for values of zero or below.
    /// </summary>
    public static bool HasPositiveValue(IntSequence point) {
        return point != null && point.GetValue() > 0;
    }

    /// <summary>
    /// Walks to the tail on every call, so building a chain of n values this way takes on the order
    /// of n squared steps.
    /// </summary>
    public void Append(int code) {
        IntSequence current = this;
        while (current.next != null) {
            current = current.next;
        }
        current.next = new IntSequence(code);
    }

    /// <summary>
    /// The do-while adds the head before testing, so the list always has at least one value and
    /// keeps chain order.
    /// </summary>
    public IList<int> ToList() {
        var result = new List<int>();
        IntSequence current = this;
        IntSequence next;
        do {
            result.Add(current.code);
            next = current.next;
            current = next;

        } while (next != null);
        return result;
    }
    #endregion

    void IBinarySerializable.Read(BinaryStream surrogate) {
        TypeCodes.CompressionCode shapeType = surrogate.ReadCompressionCode();

        this.ReadCompressed(surrogate, shapeType);
    }

    internal void ReadCompressed(BinaryStream surrogate, TypeCodes.CompressionCode shapeType) {
        switch (shapeType) {
            case TypeCodes.CompressionCode.Single:
                code = surrogate.ReadInt32();
                next = null;
                break;
            // The second value is stored as a gap from the first: stored 5 then 3 yields the chain
            // 5, 8.
            case TypeCodes.CompressionCode.Pair:
                code = surrogate.ReadInt32();
                next = new IntSequence(surrogate.ReadInt32() + code);
                break;
            // Each gap is added to the node before it: stored 5, 3, 2 yields the chain 5, 8, 10.
            case TypeCodes.CompressionCode.Triple:
                code = surrogate.ReadInt32();
                next = new IntSequence(surrogate.ReadInt32() + code);
                next.next = new IntSequence(surrogate.ReadInt32() + next.code);
                break;
            // The count includes the first value, so count - 1 gaps follow; a count of 1 or less
            // reads only the first value.
            case TypeCodes.CompressionCode.Sequence: {
                    int count = surrogate.ReadInt32();
                    code = surrogate.ReadInt32();
                    var current = this;
                    while (--count > 0) {
                        current.next = new IntSequence(surrogate.ReadInt32() + current.code);
                        current = current.next;
                    }
                    break;
                }
            // Any other shape code stops the read with DataFormatException.
            default:
                throw new DataFormatException("shapeType");
        }
    }

    void IBinarySerializable.Write(BinaryStream surrogate) {
        this.WriteCompressed(surrogate, true);
    }

    /// <summary>
    /// When withShapeType is false the shape code is not written, and the reader must supply it
    /// through ReadCompressed or the constructor that takes a shape.
    /// </summary>
    internal void WriteCompressed(BinaryStream surrogate, bool withShapeType) {
        if (withShapeType) {
            surrogate.WriteCompressionCode(GetCompressionCode());
        }

        if (next == null) {
            surrogate.WriteInt32(this.code);
        }
        else {
            // Sorting keeps every gap at zero or more, and the chain reads back in ascending order
            // rather than build order: 8, 5, 10 is written as 5, 3, 2.
            var points = ToList();
            ((List<int>)points).Sort();

            if (points.Count == 2) {
                surrogate.WriteInt32(points[0]);
                surrogate.WriteInt32(points[1] - points[0]);
            }
            else if (points.Count == 3) {
                surrogate.WriteInt32(points[0]);
                surrogate.WriteInt32(points[1] - points[0]);
                surrogate.WriteInt32(points[2] - points[1]);
            }
            else {
                // Four or more values are handed to WriteInt32Array as the sorted values
                // themselves, not as gaps.
                surrogate.WriteInt32Array(points);
            }
        }
    }

    /// <summary>
    /// Follows at most three links, so every chain of four or more nodes gives Sequence at the same
    /// cost.
    /// </summary>
    internal TypeCodes.CompressionCode GetCompressionCode() {
        var current = next;

        if (current == null) {
            return TypeCodes.CompressionCode.Single;
        }

        current = current.next;

        if (current == null) {
            return TypeCodes.CompressionCode.Pair;
        }

        current = current.next;

        if (current == null) {
            return TypeCodes.CompressionCode.Triple;
        }

        return TypeCodes.CompressionCode.Sequence;
    }
}
