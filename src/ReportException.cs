/*
 * A serializable exception that can carry a details string taken from an ErrorInfo. GetObjectData
 * stores the details under a resolved key before the base data, and the private serialization
 * constructor reads them back under that same key, so the two must keep asking for the same key.
 */
using System;

[System.Serializable()]
sealed class ReportException : Exception {

    private string details;

    public ReportException() {}

    public ReportException(string message) : base(message) {}

    public ReportException(string message, ErrorInfo error) : base(message) {
        // A null error leaves details null.
        if (error != null)
            details = error.GetDetails();
    }

    public ReportException(string message, Exception inner) : base(message, inner) {}

    private ReportException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        if (info != null)
            details = info.GetString(StringResolver.ResolveString(1755062615));
    }

    public string GetDetails() {
        return details;
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        if (info == null)
            throw new ArgumentNullException(StringResolver.ResolveString(1755062587));

        info.AddValue(StringResolver.ResolveString(1755062615), details);
        base.GetObjectData(info, context);
    }
}
