using System;

internal class ManifestEntry
{
}
