/// <summary>
/// Event data carrying only a public Cancelled flag that handlers may set.
/// </summary>
public class ValidationEventArgs : System.EventArgs {
    public bool Cancelled;
    public ValidationEventArgs() {
    }
}
