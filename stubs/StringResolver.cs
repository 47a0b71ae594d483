// Stand-in for the program's hidden string table: every key resolves to the token "S" + key.
using System.Globalization;

internal static class StringResolver
{
    internal static string ResolveString(int key)
    {
        return "S" + key.ToString(CultureInfo.InvariantCulture);
    }
}
