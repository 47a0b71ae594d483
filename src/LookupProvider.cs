/// <summary>
/// A sealed class with no members, holding no state or behaviour.
/// </summary>
public sealed class LookupProvider
{
}
