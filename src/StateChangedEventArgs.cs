/*
 * Carries a before-and-after snapshot of a state change: kind, sub-kind, index, count and group
 * value for the previous state and for the current one, plus an active flag. Only the active flag
 * has a public setter; the ten other fields are filled through internal setters, so code outside
 * the assembly can read the snapshot but change only the flag. Nothing here ties the previous half
 * to the current half, so whoever raises the event must fill both.
 */
using System;

public sealed class StateChangedEventArgs : EventArgs {
    /// <summary>
    /// Starts false and is the one field that any holder of these arguments may change.
    /// </summary>
    private bool active_;
    private EventKind previousKind_;
    private EventSubKind previousSubKind_;
    private int previousIndex_;
    private int previousCount_;
    private GroupDescriptor previousValue_;
    private EventKind currentKind_;
    private EventSubKind currentSubKind_;
    private int currentIndex_;
    private int currentCount_;
    private GroupDescriptor currentValue_;

    public StateChangedEventArgs() {}

    public bool IsActive() {
        return active_;
    }

    public void SetActive(bool value) {
        active_ = value;
    }

    public EventKind GetPreviousKind() {
        return previousKind_;
    }

    internal void SetPreviousKind(EventKind value) {
        previousKind_ = value;
    }

    public EventSubKind GetPreviousSubKind() {
        return previousSubKind_;
    }

    internal void SetPreviousSubKind(EventSubKind value) {
        previousSubKind_ = value;
    }

    public int GetPreviousIndex() {
        return previousIndex_;
    }

    internal void SetPreviousIndex(int value) {
        previousIndex_ = value;
    }

    public int GetPreviousCount() {
        return previousCount_;
    }

    internal void SetPreviousCount(int value) {
        previousCount_ = value;
    }

    public GroupDescriptor GetPreviousValue() {
        return previousValue_;
    }

    internal void SetPreviousValue(GroupDescriptor value) {
        previousValue_ = value;
    }

    public EventKind GetCurrentKind() {
        return currentKind_;
    }

    internal void SetCurrentKind(EventKind value) {
        currentKind_ = value;
    }

    public EventSubKind GetCurrentSubKind() {
        return currentSubKind_;
    }

    internal void SetCurrentSubKind(EventSubKind value) {
        currentSubKind_ = value;
    }

    public int GetCurrentIndex() {
        return currentIndex_;
    }

    internal void SetCurrentIndex(int value) {
        currentIndex_ = value;
    }

    public int GetCurrentCount() {
        return currentCount_;
    }

    internal void SetCurrentCount(int value) {
        currentCount_ = value;
    }

    public GroupDescriptor GetCurrentValue() {
        return currentValue_;
    }

    internal void SetCurrentValue(GroupDescriptor value) {
        currentValue_ = value;
    }

    /// <summary>
    /// Only the five previous-state values are passed as format arguments, so the current state and
    /// the active flag never appear in the text.
    /// </summary>
    public override string ToString() {
        return string.Format(StringResolver.ResolveString(1755103204), previousKind_, previousSubKind_, previousIndex_, previousCount_, previousValue_);
    }
}
