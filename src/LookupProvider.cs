public sealed class LookupProvider
{
}

public sealed class LookupService
{
}
