/// <summary>
/// Generic class with two type parameters and no members.
/// </summary>
public sealed class Pair<T1, T2>
{
}
