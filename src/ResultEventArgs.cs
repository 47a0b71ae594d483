/*
 * Event data carrying the sort state it was raised for, fixed at construction, plus a
 * group-descriptor list and a completed flag that can be set later; the list stays null and the
 * flag false until they are set.
 */
using System;
using System.Collections.Generic;

public sealed class ResultEventArgs : EventArgs {
    private ListViewSortState source_;
    private IList<GroupDescriptor> items_;
    private bool completed_;

    public ResultEventArgs(ListViewSortState source) {
        source_ = source;
    }

    public ListViewSortState GetSource() {
        return source_;
    }

    public IList<GroupDescriptor> GetItems() {
        return items_;
    }

    public void SetItems(IList<GroupDescriptor> value) {
        items_ = value;
    }

    public bool IsCompleted() {
        return completed_;
    }

    public void SetCompleted(bool value) {
        completed_ = value;
    }
}
