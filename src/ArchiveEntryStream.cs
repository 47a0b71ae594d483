/*
 * A MemoryStream under its own type that adds no members.
 */
using System;
using System.IO;

internal class ArchiveEntryStream : MemoryStream
{
}
