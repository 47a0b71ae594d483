/*
 * Holds a name and value pair stored as attributes 1 and 2. The internal constructor reads those
 * keys from a loaded attribute list, and WriteAttributes emits the same keys, so an entry
 * round-trips through the attribute format. Each instance starts with an empty inherited attribute
 * record.
 */
using System.Collections.Generic;
public sealed class MetaEntry : MetaBase, IAttributeWritable
{
    private string entryName;
    private string entryValue;
    public string GetEntryName()
    {
        return this.entryName;
    }
    private void SetEntryName(string name)
    {
        this.entryName = name;
    }
    public string GetEntryValue()
    {
        return this.entryValue;
    }
    private void SetEntryValue(string value)
    {
        this.entryValue = value;
    }
    internal MetaEntry(IList<AttributeEntry> attributes)
    {
        this.attributes = new RecordWriter();
        this.SetEntryName(AttributeReader.GetValue<string>(attributes, 1));
        this.SetEntryValue(AttributeReader.GetValue<string>(attributes, 2));
    }
    public MetaEntry(string name, string value)
    {
        this.attributes = new RecordWriter();
        this.SetEntryName(name);
        this.SetEntryValue(value);
    }
    /// <summary>
    /// Implemented explicitly, so it is reachable only through IAttributeWritable.
    /// </summary>
    void IAttributeWritable.WriteAttributes(IList<AttributeEntry> target)
    {
        CollectionHelper.AddRange<AttributeEntry>(target, new AttributeEntry[]
        {
            new AttributeEntry(1, GetEntryName()),
            new AttributeEntry(2, GetEntryValue())
        });
    }
}
