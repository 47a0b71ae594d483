/*
 * Holds a package's header values and converts them to and from a flat list of id-tagged attribute
 * entries. The reading constructor pulls each value by its id, gathers repeated ids into lists,
 * and turns nested entry lists into MetaEntry and FieldDefinition objects. WriteAttributes writes
 * the same ids into a RecordWriter and adds its entries to the caller's list. The parameterless
 * constructor records a creation date and a build version, and the public constructor chains to it
 * and also requires a name.
 */
using System.Collections.Generic;

/// <summary>
/// Package header that is read from and written to an attribute list. The numeric field ids used in
/// the reading constructor must match the ones used in WriteAttributes, or values are lost on a round trip.
/// </summary>
public sealed partial class PackageInfo : IAttributeWritable {
    /// <summary>
    /// Stays null until the reading constructor finds id 64 lists or GetEntries is first called,
    /// which creates an empty list; groups_ follows the same rule with id 65 and GetGroups.
    /// </summary>
    private IList<MetaEntry> entries_;
    private IList<FieldDefinition> groups_;
    /// <summary>
    /// Null until AddTags runs or the reading constructor sets it; GetTags returns an empty
    /// sequence while it is null.
    /// </summary>
    private IList<string> tags_;
    private string name_;
    private string label_;
    private string category_;
    private string source_;
    private string notes_;
    private byte[] payload_;
    private string signature_;
    private IList<string> keywords_;
    private string created_;
    private string build_;

    internal PackageInfo() {
        // ToLongDateString formats in the current culture, so the stored creation value is display
        // text and not a fixed-format timestamp.
        SetCreated(System.DateTime.Now.ToLongDateString());
        SetBuild(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        SetKeywords(new List<string>());
    }

    /// <summary>
    /// Does not chain to the parameterless constructor, so created, build and keywords come only
    /// from the fields and no defaults are stamped.
    /// </summary>
    internal PackageInfo(IList<AttributeEntry> fields) {
        SetName(AttributeReader.GetValue<string>(fields, 1));
        SetLabel(AttributeReader.GetValue<string>(fields, 2));
        SetCategory(AttributeReader.GetValue<string>(fields, 3));
        SetSource(AttributeReader.GetValue<string>(fields, 4));
        SetNotes(AttributeReader.GetValue<string>(fields, 5));
        SetSignature(AttributeReader.GetValue<string>(fields, 16));
        SetCreated(AttributeReader.GetValue<string>(fields, 17));
        // ChainValues gathers every id 18 entry, which matches the one entry per keyword that
        // WriteAttributes writes.
        SetKeywords(AttributeReader.ChainValues<string>(fields, 18));
        SetPayload(AttributeReader.GetValue<byte[]>(fields, 33));
        // build_ is still null at this point, so when id 48 is missing the default passed in is
        // null and the build stays null.
        SetBuild(AttributeReader.GetValueOrDefault<string>(fields, 48, GetBuild()));

        // Always leaves tags_ as a list here, an empty one when there are no id 32 entries.
        tags_ = new List<string>(AttributeReader.ChainValues<string>(fields, 32));

        IList<IList<AttributeEntry>> nested = AttributeReader.ChainValues<IList<AttributeEntry>>(fields, 64);
        // With no nested lists the field stays null, and GetEntries creates it on first request.
        if (CollectionHelper.HasItems<IList<AttributeEntry>>(nested)) {
            entries_ = new List<MetaEntry>(nested.Count);
            foreach (var entry in nested)
                entries_.Add(new MetaEntry(entry));
        }

        nested = AttributeReader.ChainValues<IList<AttributeEntry>>(fields, 65);
        if (CollectionHelper.HasItems<IList<AttributeEntry>>(nested)) {
            groups_ = new List<FieldDefinition>(nested.Count);
            foreach (var group in nested)
                groups_.Add(new FieldDefinition(group));
        }
    }

    public PackageInfo(string name, string label, string category, string source) : this() {
        // A null or empty name is refused before any value is set, but the chained constructor has
        // already stamped the creation date and build.
        if (string.IsNullOrEmpty(name))
            throw new DataFormatException(StringResolver.ResolveString(1755062333));

        SetName(name);
        SetLabel(label);
        SetCategory(category);
        SetSource(source);
    }

    public string GetName() {
        return name_;
    }

    private void SetName(string value) {
        name_ = value;
    }

    public string GetLabel() {
        return label_;
    }

    private void SetLabel(string value) {
        label_ = value;
    }

    public string GetCategory() {
        return category_;
    }

    private void SetCategory(string value) {
        category_ = value;
    }

    public string GetSource() {
        return source_;
    }

    private void SetSource(string value) {
        source_ = value;
    }

    public string GetNotes() {
        return notes_;
    }

    public void SetNotes(string value) {
        notes_ = value;
    }

    public byte[] GetPayload() {
        return payload_;
    }

    public void SetPayload(byte[] value) {
        payload_ = value;
    }

    public string GetSignature() {
        return signature_;
    }

    public void SetSignature(string value) {
        signature_ = value;
    }

    public IList<string> GetKeywords() {
        return keywords_;
    }

    private void SetKeywords(IList<string> value) {
        keywords_ = value;
    }

    public string GetCreated() {
        return created_;
    }

    private void SetCreated(string value) {
        created_ = value;
    }

    public string GetBuild() {
        return build_;
    }

    private void SetBuild(string value) {
        build_ = value;
    }

    public IList<MetaEntry> GetEntries() {
        if (entries_ == null)
            entries_ = new List<MetaEntry>();
        return entries_;
    }

    public IList<FieldDefinition> GetGroups() {
        if (groups_ == null)
            groups_ = new List<FieldDefinition>();
        return groups_;
    }

    public void AddTags(string[] tags) {
        if (tags_ == null)
            tags_ = new List<string>(tags.Length);
        // Adds the given tags after any tags already held.
        CollectionHelper.AddRange<string>(tags_, tags);
    }

    public IEnumerable<string> GetTags() {
        // The cast gives both operands of ?? the IList<string> type; callers get an empty sequence
        // when no tags are set.
        return tags_ ?? (IList<string>)new string[0];
    }

    void IAttributeWritable.WriteAttributes(IList<AttributeEntry> fields) {
        // Values are collected in a new RecordWriter, and its entries are added to fields in one
        // step at the end.
        var writer = new RecordWriter();
        AttributeReader.AddValue(writer, 1, GetName());
        AttributeReader.AddValue(writer, 2, GetLabel());
        AttributeReader.AddValue(writer, 3, GetCategory());
        AttributeReader.AddValue(writer, 4, GetSource());
        AttributeReader.AddValue(writer, 5, GetNotes());
        AttributeReader.AddValue(writer, 16, GetSignature());
        AttributeReader.AddValue(writer, 17, GetCreated());
        AttributeReader.AddValue(writer, 48, GetBuild());

        // Each keyword gets its own id 18 entry, which the reading constructor gathers back into a
        // list; an empty keyword list writes no entries.
        if (CollectionHelper.HasItems<string>(GetKeywords())) {
            foreach (var text in GetKeywords())
                AttributeReader.AddValue(writer, 18, text);
        }

        AttributeReader.AddValue(writer, 33, GetPayload());

        // Tags are written one entry each under id 32, and the reading constructor gathers them
        // back the same way.
        if (CollectionHelper.HasItems<string>(tags_)) {
            foreach (var text in tags_)
                AttributeReader.AddValue(writer, 32, text);
        }

        // Ids 64 and 65 must stay the ones the reading constructor turns back into MetaEntry and
        // FieldDefinition lists.
        AttributeReader.AddValues<MetaEntry>(writer, 64, entries_);
        AttributeReader.AddValues<FieldDefinition>(writer, 65, groups_);

        CollectionHelper.AddRange<AttributeEntry>(fields, writer);
    }
}
