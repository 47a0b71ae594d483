/*
 * Event arguments that carry one group value, fixed at construction.
 */
using System;

public sealed class ValueEventArgs : EventArgs {
    private readonly GroupDescriptor value_;

    public ValueEventArgs(GroupDescriptor value) {
        value_ = value;
    }

    public GroupDescriptor GetValue() {
        return value_;
    }
}
