/*
 * Groups the data entries found in one package; the package and the list are kept as given.
 */
using System.Collections.Generic;

public class EntryItem
{
	private PackageInfo package;
	private IList<DataEntry> entries;

	public EntryItem(PackageInfo package, IList<DataEntry> entries)
	{
		this.package = package;
		this.entries = entries;
	}

	public PackageInfo GetPackage() { return this.package; }

	public IList<DataEntry> GetDataEntries() { return this.entries; }
}
