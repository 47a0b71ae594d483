/*
 * Declares an exception type for protocol errors, with the usual constructors plus a private one
 * used to restore an instance during runtime serialization.
 */
using System;

[Serializable]
internal sealed class ProtocolException : Exception {
    public ProtocolException() { }

    public ProtocolException(string message) : base(message) { }

    public ProtocolException(string message, Exception innerException) : base(message, innerException) { }

    private ProtocolException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
