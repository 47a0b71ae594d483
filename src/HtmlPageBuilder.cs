/*
 * Fills the body of a WinForms HtmlDocument with generated elements for several views: an about
 * page showing the product version and company name, a package's details, a list of entries
 * grouped per package, and one character's properties. Tag names, styles, attribute names and
 * prefixes all come from StringResolver, and elements are added through DocumentHelper. ClearPage
 * resets the body and its style. BuildAboutPage, SetHeaderFields and RenderDictionaryDetails call
 * it first, while RenderEntryList, RenderGlyph and AppendText only append, so callers clear the
 * page before them when a fresh page is wanted.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

[Export]
internal static class HtmlPageBuilder
{
    [Export]
    internal static void BuildAboutPage(HtmlDocument document)
    {
        ClearPage(document, null);
        HtmlElement l = document.Body;
        HtmlElement l2 = DocumentHelper.AppendChild(l, StringResolver.ResolveString(1755071382));
        l2.Style = StringResolver.ResolveString(1755064634);
        DocumentHelper.AddAttribute(DocumentHelper.AppendChild(l2, StringResolver.ResolveString(1755071398)), StringResolver.ResolveString(1755076578), StringResolver.ResolveString(1755064584));
        // l2 now points at a child of the first block, so the text lines below nest one level
        // inside it.
        l2 = DocumentHelper.AppendChild(l2, StringResolver.ResolveString(1755071382));
        l2.Style = StringResolver.ResolveString(1755064604);
        DocumentHelper.AppendTextChild(l2, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064802));
        // Version and company come from the running application through Application.ProductVersion
        // and Application.CompanyName.
        DocumentHelper.AppendTextChild(l2, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064775) + Application.ProductVersion);
        DocumentHelper.AppendTextChild(l2, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064788) + Application.CompanyName);
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l2, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064741)), StringResolver.ResolveString(1755064714), StringResolver.ResolveString(1755064584));
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l2, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064938)), StringResolver.ResolveString(1755064955), StringResolver.ResolveString(1755064908));
        // l3 and l4 are siblings of the first block and are appended straight to the body.
        HtmlElement l3 = DocumentHelper.AppendChild(l, StringResolver.ResolveString(1755071382));
        l3.Style = StringResolver.ResolveString(1755064845);
        DocumentHelper.AppendChild(l3, StringResolver.ResolveString(1755065058)).SetAttribute(StringResolver.ResolveString(1755065080), StringResolver.ResolveString(1755065078));
        DocumentHelper.AppendTextChild(l, StringResolver.ResolveString(1755065031), StringResolver.ResolveString(1755065052)).Style = StringResolver.ResolveString(1755064995);
        HtmlElement l4 = DocumentHelper.AppendChild(l, StringResolver.ResolveString(1755071382));
        l4.Style = StringResolver.ResolveString(1755064604);
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755065009)), StringResolver.ResolveString(1755064984), StringResolver.ResolveString(1755064981));
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755065157)), StringResolver.ResolveString(1755065132), StringResolver.ResolveString(1755065091));
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755065343)), StringResolver.ResolveString(1755065286), StringResolver.ResolveString(1755065253));
        DocumentHelper.AppendTextChild(l, StringResolver.ResolveString(1755065031), StringResolver.ResolveString(1755065234));
        // l4 is reused for a second block of three attributed text lines after the body-level text
        // line above.
        l4 = DocumentHelper.AppendChild(l, StringResolver.ResolveString(1755071382));
        l4.Style = StringResolver.ResolveString(1755064604);
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063405)), StringResolver.ResolveString(1755063410), StringResolver.ResolveString(1755063367));
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063347)), StringResolver.ResolveString(1755063296), StringResolver.ResolveString(1755063318));
        DocumentHelper.AddAttribute(DocumentHelper.AppendTextChild(l4, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063498)), StringResolver.ResolveString(1755063515), StringResolver.ResolveString(1755063467));
    }

    [Export]
    internal static void ClearPage(HtmlDocument document, GlyphSource style)
    {
        DocumentHelper.ExecCommand(document, StringResolver.ResolveString(1755063439), false, null);
        HtmlElement body = document.Body;
        // Setting InnerText to empty drops all child elements, and ScrollTop 0 returns the view to
        // the top, so every builder that calls this starts from a blank, unscrolled body.
        body.InnerText = string.Empty;
        body.ScrollTop = 0;
        // The body's style object is reached through the DOM element, because HtmlElement.Style is
        // only a string.
        DocumentScript bodyStyle = (DocumentHelper.GetDomElement(body) as ScriptHost).GetStyle();
        if (style != null)
        {
            string s = style.GetBackgroundImage();
            // An empty image string removes the attribute instead of setting an empty value, so an
            // image from an earlier style does not stay behind.
            if (string.IsNullOrEmpty(s))
            {
                bodyStyle.RemoveAttribute(StringResolver.ResolveString(1755063454), 0);
            }
            else
            {
                bodyStyle.SetBackgroundImage(s);
            }
            // Invariant culture keeps a decimal point, so a size of 12.5 stays 12.5 instead of
            // becoming 12,5 under cultures that use a comma.
            bodyStyle.SetFontSize(style.GetFontSize().ToString(CultureInfo.InvariantCulture) + StringResolver.ResolveString(1755063663));
            // Transparent removes the color attribute instead of setting one. Only R, G and B go
            // into the string, so any alpha is dropped.
            if (style.GetBackgroundColor() != Color.Transparent)
            {
                Color backgroundColor = style.GetBackgroundColor();
                bodyStyle.SetBackgroundColor(StringResolver.ResolveString(1755073840) + backgroundColor.R.ToString(StringResolver.ResolveString(1755063655)) + backgroundColor.G.ToString(StringResolver.ResolveString(1755063655)) + backgroundColor.B.ToString(StringResolver.ResolveString(1755063655)));
                return;
            }
            bodyStyle.RemoveAttribute(StringResolver.ResolveString(1755063676), 0);
            return;
        }
        // With no style, the same attribute removed for an empty image is removed, along with one
        // more.
        bodyStyle.RemoveAttribute(StringResolver.ResolveString(1755063454), 0);
        bodyStyle.RemoveAttribute(StringResolver.ResolveString(1755063622), 0);
    }

    /// <summary>
    /// Scrolls the document's window vertically to top pixels, always back at the left edge.
    /// </summary>
    [Export]
    internal static void ScrollTo(HtmlDocument document, int top)
    {
        (DocumentHelper.GetDomWindow(document.Window) as WindowScript).ScrollTo(0, top);
    }

    /// <summary>
    /// Replaces the body with just two text elements holding keyword and chars, under two different
    /// resolved tag names.
    /// </summary>
    [Export]
    internal static void SetHeaderFields(HtmlDocument document, string keyword, string chars)
    {
        ClearPage(document, null);
        DocumentHelper.AppendTextChild(document.Body, StringResolver.ResolveString(1755071398), keyword);
        DocumentHelper.AppendTextChild(document.Body, StringResolver.ResolveString(1755071423), chars);
    }

    /// <summary>
    /// Adds one element with label as its text after whatever the body already holds; nothing is
    /// cleared.
    /// </summary>
    [Export]
    internal static void AppendText(HtmlDocument document, string label)
    {
        DocumentHelper.AppendChild(document.Body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755086636), label);
    }

    [Export]
    internal static void RenderDictionaryDetails(HtmlDocument document, AppContext context)
    {
        ClearPage(document, null);
        // Reads the package of the context's current selection; the page describes that package
        // only.
        PackageInfo info = context.GetSelection().GetPackage();
        HtmlElement body = document.Body;
        DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063633), info.GetName());
        HtmlElement linkBlock = DocumentHelper.AppendChild(document.Body, StringResolver.ResolveString(1755071423));
        // The link element's attribute is a resolved prefix followed directly by the package name.
        DocumentHelper.AppendTextChild(linkBlock, StringResolver.ResolveString(1755084593), StringResolver.ResolveString(1755071363)).SetAttribute(StringResolver.ResolveString(1755084553), StringResolver.ResolveString(1755071415) + info.GetName());
        // Each optional line below is added only when its value is non-empty, as a resolved label
        // followed by the value.
        if (!string.IsNullOrEmpty(info.GetLabel()))
            DocumentHelper.AppendTextChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755077740) + info.GetLabel());
        if (!string.IsNullOrEmpty(info.GetNotes()))
            DocumentHelper.AppendTextChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755077759) + info.GetNotes());
        if (!string.IsNullOrEmpty(info.GetCategory()))
            DocumentHelper.AppendTextChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755084008) + info.GetCategory());
        if (!string.IsNullOrEmpty(info.GetCreated()))
            DocumentHelper.AppendTextChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755077710) + info.GetCreated());
        if (!string.IsNullOrEmpty(info.GetSource()))
        {
            DocumentHelper.AppendTextChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755083812));
            HtmlElement sources = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755077727));
            // The source text is split by NumberText.SplitBySeparators, and each piece gets its
            // own element inside the list element.
            string[] source = NumberText.SplitBySeparators(info.GetSource());
            foreach (string value in source)
            {
                DocumentHelper.AppendTextChild(sources, StringResolver.ResolveString(1755071382), value);
            }
        }
        if (CollectionHelper.HasItems<string>(info.GetKeywords()))
        {
            HtmlElement keywordList = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755077676));
            // Each keyword gets an item holding a link whose text comes from LinkBuilder.GetTitle.
            // Its attribute joins five parts: two prefix strings, the package name, a separator
            // string and the raw keyword. RenderEntryList rewrites targets into this same shape.
            foreach (string keyword in info.GetKeywords())
            {
                HtmlElement link = DocumentHelper.AppendTextChild(DocumentHelper.AppendChild(keywordList, StringResolver.ResolveString(1755077669)), StringResolver.ResolveString(1755084593), LinkBuilder.GetTitle(keyword));
                string[] args = { StringResolver.ResolveString(1755086040), StringResolver.ResolveString(1755071063), info.GetName(), StringResolver.ResolveString(1755084316), keyword };
                link.SetAttribute(StringResolver.ResolveString(1755084553), string.Concat(args));
            }
        }
    }

    /// <summary>
    /// Appends without clearing. For each item it writes a numbered marker, a title, a
    /// label-and-notes line, and the item's data entries laid out in groups, rows and value cells
    /// according to the package's field definitions. Entries whose field index is 254 split the
    /// list into sections. Afterwards, an attribute on elements of one resolved tag name inside the
    /// entries is rewritten to carry the package name.
    /// </summary>
    [Export]
    internal static void RenderEntryList(HtmlDocument document, EntryList result)
    {
        HtmlElement body = document.Body;

        int i = 0;
        // The index list appears only for two or more items. For three items, i counts 1, 2, 3,
        // because it is incremented before use.
        if (result.Items.Count > 1)
        {
            HtmlElement headerDiv = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063584), string.Concat(StringResolver.ResolveString(1755063614), result.Items.Count, StringResolver.ResolveString(1755063605)));
            headerDiv = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755063568), StringResolver.ResolveString(1755063584));
            foreach (EntryItem item in result.Items)
            {
                HtmlElement itemDiv = DocumentHelper.AppendChild(headerDiv, StringResolver.ResolveString(1755077669));
                HtmlElement c = DocumentHelper.AppendTextChild(itemDiv, StringResolver.ResolveString(1755084593), item.GetPackage().GetName());
                c.SetAttribute(StringResolver.ResolveString(1755084553), string.Concat(StringResolver.ResolveString(1755086562), ++i));
            }
        }
        // Reset so the markers below are numbered from 1 again and line up with the index above:
        // item 2's index attribute ends in 2, and its marker holds 2.
        i = 0;
        foreach (EntryItem item in result.Items)
        {
            PackageInfo info = item.GetPackage();
            string keywords = result.Keyword;
            DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382)).InnerHtml = string.Concat(StringResolver.ResolveString(1755063785), ++i, StringResolver.ResolveString(1755063806));
            HtmlElement titleDiv = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063633));
            HtmlElement anchorNode = DocumentHelper.AppendTextChild(titleDiv, StringResolver.ResolveString(1755084593), info.GetName());
            anchorNode.SetAttribute(StringResolver.ResolveString(1755084553), string.Concat(StringResolver.ResolveString(1755086040), StringResolver.ResolveString(1755071063), info.GetName()));
            // string.Join treats a null label or notes as empty, and Trim strips leading and
            // trailing whitespace left when one part is empty.
            string[] args = { info.GetLabel(), info.GetNotes() };
            DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063755), string.Join(StringResolver.ResolveString(1755084781), args).Trim());
            HtmlElement entriesDiv = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063768));
            // One counter per field definition, indexed by field index.
            int[] counterArray = new int[info.GetGroups().Count];
            // Per-item grouping state: the current group definition, how many visible rows its
            // group holds, the last visible field for merging, the last value cell and the current
            // group element.
            MetaEntry groupDefinition = null;
            int visibleCount = 0;
            int lastFieldIndex = -1;
            HtmlElement lastValue = null;
            HtmlElement entryGroup = null;
            foreach (DataEntry entry in item.GetDataEntries())
            {
                // Field index 254 is not a field definition. Its text becomes a section heading
                // and the new keywords for placeholder substitution, and all grouping state and
                // counters restart, so nothing merges or counts across sections.
                if (entry.GetFieldIndex() == 254)
                {
                    DocumentHelper.AppendChild(entriesDiv, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063765), string.Concat(StringResolver.ResolveString(1755063719), entry.GetText(), StringResolver.ResolveString(1755063682)));
                    groupDefinition = null;
                    visibleCount = 0;
                    entryGroup = null;
                    counterArray = new int[info.GetGroups().Count];
                    keywords = entry.GetText();
                    lastFieldIndex = -1;
                }
                else
                {
                    // Every other field index must be a valid index into GetGroups().
                    FieldDefinition rule = info.GetGroups()[(int)entry.GetFieldIndex()];
                    string text;
                    // A new group starts only when the rule's group name differs from the current
                    // one. If no entry of that name exists, groupDefinition becomes null and rows
                    // keep going into the previous group element; the next entry looks the name up
                    // again.
                    if (groupDefinition == null || rule.GetGroupName() != groupDefinition.GetEntryName())
                    {
                        groupDefinition = CollectionHelper.FindByName<MetaEntry>(info.GetEntries(), rule.GetGroupName());
                        if (groupDefinition != null)
                        {
                            // A group that ended with no visible rows gets the same resolved style
                            // applied to an empty last group below, before the next group opens.
                            if (visibleCount == 0 && entryGroup != null)
                            {
                                entryGroup.Style = StringResolver.ResolveString(1755063699);
                            }
                            visibleCount = 0;
                            entryGroup = DocumentHelper.AppendChild(entriesDiv, StringResolver.ResolveString(1755071382), groupDefinition.GetEntryName());
                            // The heading shows the entry's value, or its name when the value is
                            // null, and appears only when the package defines more than one entry
                            // and the text is non-empty.
                            text = groupDefinition.GetEntryValue() ?? groupDefinition.GetEntryName();
                            if (info.GetEntries().Count > 1 && !string.IsNullOrEmpty(text))
                            {
                                DocumentHelper.AppendChild(entryGroup, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755063908), text);
                            }
                        }
                    }
                    // Resets run before the increment, so a rule listing its own index restarts at
                    // 1. Example: field 3 has a counter format, and field 2 resets "3"; entries 3,
                    // 3, 2, 3 leave field 3's counter at 1, 2, 0, then 1. A non-numeric item makes
                    // int.Parse throw.
                    if (!string.IsNullOrEmpty(rule.GetResetIndices()))
                    {
                        foreach (string index in rule.GetResetIndices().Split(new[] { ',' }))
                        {
                            counterArray[int.Parse(index)] = 0;
                        }
                    }
                    // Counters advance even for invisible rules, because visibility is checked
                    // afterwards.
                    if (!string.IsNullOrEmpty(rule.GetCounterFormat()))
                    {
                        counterArray[(int)entry.GetFieldIndex()]++;
                    }
                    if (!rule.IsVisible())
                    {
                        // An invisible entry breaks a merge run, so the next visible entry of the
                        // same field opens a new row.
                        lastFieldIndex = -1;
                    }
                    else
                    {
                        visibleCount++;
                        HtmlElement row;
                        HtmlElement value;
                        // A merged rule reuses the previous value cell only when the previous
                        // visible entry had the same field index. Otherwise a new row is built
                        // with name, reading, optional label, optional counter and value cells.
                        if (!rule.IsMerged() || lastFieldIndex != entry.GetFieldIndex())
                        {
                            row = DocumentHelper.AppendChild(entryGroup, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755078378));
                            if (!string.IsNullOrEmpty(rule.GetName()))
                                DocumentHelper.AppendSpan(row, rule.GetName());
                            if (!string.IsNullOrEmpty(rule.GetReading()))
                                DocumentHelper.AppendSpan(row, rule.GetReading());
                            if (!string.IsNullOrEmpty(rule.GetLabel()) && rule.ShowsLabel())
                                AddNode(row, rule.GetLabel());
                            if (!string.IsNullOrEmpty(rule.GetCounterFormat()))
                            {
                                DocumentHelper.AppendChild(row, StringResolver.ResolveString(1755063880), StringResolver.ResolveString(1755063879), rule.FormatCounter(counterArray[(int)entry.GetFieldIndex()]));
                            }
                            value = DocumentHelper.AppendChild(row, StringResolver.ResolveString(1755063880), StringResolver.ResolveString(1755063888));
                            string style = rule.GetStyle();
                            // GetStyle must return a non-null string here; an empty one leaves the
                            // cell's style unset.
                            if (style.Length > 0)
                            {
                                value.Style = style;
                            }
                            lastValue = value;
                        }
                        else
                        {
                            value = lastValue;
                        }
                        text = rule.FormatValue(entry.GetText());
                        if (rule.GetConverter() != null && rule.GetConverter().IsHtml())
                        {
                            // The keywords are HTML-encoded before going into markup, so
                            // characters such as < in a keyword show as text instead of being
                            // parsed. They are then wrapped in two resolved strings.
                            if (!string.IsNullOrEmpty(rule.GetPlaceholder()))
                            {
                                text = text.Replace(rule.GetPlaceholder(), string.Concat(StringResolver.ResolveString(1755063841), WebUtility.HtmlEncode(keywords), StringResolver.ResolveString(1755063811)));
                            }
                            text = rule.GetConverter().Convert(result.Items, text);
                            // Merged values are appended with the rule's separator: values a then
                            // b in one field end up in one cell as a, the separator, then b.
                            if (rule.IsMerged() && lastFieldIndex == entry.GetFieldIndex())
                            {
                                value.InnerHtml = string.Concat(value.InnerHtml, rule.GetSeparator(), text);
                            }
                            else
                            {
                                value.InnerHtml = text;
                            }
                        }
                        else
                        {
                            // In this branch the keywords go in raw, because InnerText does not
                            // parse markup.
                            if (!string.IsNullOrEmpty(rule.GetPlaceholder()))
                            {
                                text = text.Replace(rule.GetPlaceholder(), keywords);
                            }
                            text = rule.GetConverter() != null ? rule.GetConverter().Convert(result.Items, text) : text;
                            if (rule.IsMerged() && lastFieldIndex == entry.GetFieldIndex())
                            {
                                value.InnerText = string.Concat(value.InnerText, rule.GetSeparator(), text);
                            }
                            else
                            {
                                value.InnerText = text;
                            }
                        }
                        lastFieldIndex = entry.GetFieldIndex();
                    }
                }
            }
            if (visibleCount == 0 && entryGroup != null)
            {
                entryGroup.Style = StringResolver.ResolveString(1755063699);
            }
            else
            {
                // This runs only when the last group was not given the empty-group style. Each
                // element of the resolved tag name inside the entries gets its target attribute
                // rewritten to the five-part shape used for keyword links, with this item's
                // package name.
                HtmlElementCollection elements = entriesDiv.GetElementsByTagName(StringResolver.ResolveString(1755065058));
                foreach (HtmlElement element in elements)
                {
                    string xentry = element.GetAttribute(StringResolver.ResolveString(1755086704));
                    // When the first attribute is empty or contains the marker string, the
                    // existing target is rewritten only if it starts with the resolved prefix,
                    // compared ignoring case. Its tail is the target minus as many leading
                    // characters as the first part of the new value has, plus one. Otherwise the
                    // first attribute's value becomes the tail.
                    if (string.IsNullOrEmpty(xentry) || xentry.Contains(StringResolver.ResolveString(1755063837)))
                    {
                        xentry = element.GetAttribute(StringResolver.ResolveString(1755065080));
                        if (xentry.StartsWith(StringResolver.ResolveString(1755084301), StringComparison.OrdinalIgnoreCase))
                        {
                            string[] parts = { StringResolver.ResolveString(1755086040), StringResolver.ResolveString(1755071063), item.GetPackage().GetName(), StringResolver.ResolveString(1755084316), xentry.Substring(StringResolver.ResolveString(1755086040).Length + 1) };
                            element.SetAttribute(StringResolver.ResolveString(1755065080), string.Concat(parts));
                        }
                    }
                    else
                    {
                        string[] parts = { StringResolver.ResolveString(1755086040), StringResolver.ResolveString(1755071063), item.GetPackage().GetName(), StringResolver.ResolveString(1755084316), xentry };
                        element.SetAttribute(StringResolver.ResolveString(1755065080), string.Concat(parts));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends the character for codePoint, colored by the style's entry for the block BlockCatalog
    /// assigns to it. Then it adds a table of rows: code point in decimal and hex, upper- and
    /// lower-case forms when they differ and, when record is non-null, its stored fields plus
    /// traditional, simplified and semantic variants from the shared lookup.
    /// </summary>
    [Export]
    internal static void RenderGlyph(HtmlDocument document, int codePoint, BlockFilter record, GlyphSource style)
    {
        HtmlElement body = document.Body;
        // char.ConvertFromUtf32 throws for values outside the Unicode range or in the surrogate
        // range, so codePoint must be a valid scalar value; characters above U+FFFF come back as a
        // two-char string.
        string s = char.ConvertFromUtf32(codePoint);
        HtmlElement glyph = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755086519), s);
        glyph.Style = StringResolver.ResolveString(1755064043) + style.GetBlockStyle(BlockCatalog.GetBlock(codePoint)).GetColor() + StringResolver.ResolveString(1755082922);
        HtmlElement table = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382), StringResolver.ResolveString(1755064060));
        AddNode(table, StringResolver.ResolveString(1755064015), codePoint.ToString() + StringResolver.ResolveString(1755064024) + BlockCatalog.GetHexText(codePoint) + StringResolver.ResolveString(1755064017));
        // Case rows appear only when the current-culture mapping changes the string: for 'a', an
        // upper-case row with 'A' is added and no lower-case row.
        string s2 = s.ToUpper();
        if (s != s2)
        {
            AddNode(table, StringResolver.ResolveString(1755063977), s2);
        }
        s2 = s.ToLower();
        if (s != s2)
        {
            AddNode(table, StringResolver.ResolveString(1755063972), s2);
        }
        // Without a record, only the glyph, code point and case rows are shown.
        if (record == null)
        {
            return;
        }
        if (record.StrokeCount > 0)
        {
            AddNode(table, StringResolver.ResolveString(1755063987), record.StrokeCount.ToString() + StringResolver.ResolveString(1755075119));
        }
        // 65535 is the value WriteRecord stores for a null Code, so here it means no code. Code
        // itself must be non-null, as ReadRecord always assigns it.
        if (record.Code.ToValue() != 65535)
        {
            AddNode(table, StringResolver.ResolveString(1755082610), record.Code.ToString());
        }
        if (record.Variants != null)
        {
            AddNode(table, StringResolver.ResolveString(1755063950), string.Join(StringResolver.ResolveString(1755063941), Array.ConvertAll<GlyphCode, string>(record.Variants, ConvertToString)));
        }
        // Readings go through ConvertToString(SyllableBase), which casts to PinyinSyllable;
        // records from ReadRecord hold PinyinSyllable readings. Alternate readings use a separate
        // formatter that needs no cast.
        if (record.Readings != null)
        {
            AddNode(table, StringResolver.ResolveString(1755080066), string.Join(StringResolver.ResolveString(1755063941), Array.ConvertAll<SyllableBase, string>(record.Readings, ConvertToString)), true);
        }
        if (record.AltReadings != null)
        {
            AddNode(table, StringResolver.ResolveString(1755080172), string.Join(StringResolver.ResolveString(1755063941), Array.ConvertAll<SyllableBase, string>(record.AltReadings, ConvertAltReadingToString)), true);
        }
        // Each variant row is added only when the lookup reports data for the code point. The
        // arrays are turned into markup, hence valueHtml true.
        GlyphMetrics metrics = ResourceData.GetLookup();
        if (metrics.HasTraditional(codePoint))
        {
            AddNode(table, StringResolver.ResolveString(1755084996), ArrayToString(metrics.GetTraditional(codePoint)), true);
        }
        if (metrics.HasSimplified(codePoint))
        {
            AddNode(table, StringResolver.ResolveString(1755084965), ArrayToString(metrics.GetSimplified(codePoint)), true);
        }
        if (metrics.HasVariant(codePoint, CharacterVariant.Semantic))
        {
            AddNode(table, StringResolver.ResolveString(1755063954), ArrayToString(metrics.GetSemanticVariants(codePoint)), true);
        }
    }

    /// <summary>
    /// Adds a label cell holding label as text; the entry list uses it for field labels, and the
    /// glyph table for row labels.
    /// </summary>
    private static void AddNode(HtmlElement body, string label)
    {
        DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755063880), StringResolver.ResolveString(1755064169), label);
    }

    /// <summary>
    /// Adds a value cell with the same resolved tag and second argument as the entry list's value
    /// cells, sets value as markup or as text, and returns the cell.
    /// </summary>
    private static HtmlElement AddNode(HtmlElement body, string value, bool valueHtml)
    {
        HtmlElement cell = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755063880), StringResolver.ResolveString(1755063888));
        if (valueHtml)
        {
            cell.InnerHtml = value;
        }
        else
        {
            cell.InnerText = value;
        }
        return cell;
    }

    private static void AddNode(HtmlElement body, string label, string value)
    {
        AddNode(body, label, value, false);
    }

    /// <summary>
    /// One row: a label cell, then a value cell, appended to body in that order.
    /// </summary>
    private static void AddNode(HtmlElement body, string label, string value, bool valueHtml)
    {
        HtmlElement row = DocumentHelper.AppendChild(body, StringResolver.ResolveString(1755071382));
        AddNode(row, label);
        AddNode(row, value, valueHtml);
    }

    /// <summary>
    /// Null gives an empty string. Otherwise each code point is formatted by ConvertToString(int),
    /// and the pieces are joined with the same separator used for variants and readings.
    /// </summary>
    private static string ArrayToString(int[] array)
    {
        if (array == null)
            return string.Empty;

        return string.Join(StringResolver.ResolveString(1755063941), Array.ConvertAll<int, string>(array, ConvertToString));
    }

    private static string ConvertToString(GlyphCode value)
    {
        return value.ToString();
    }

    /// <summary>
    /// The cast fails for any syllable that is not a PinyinSyllable. The result interleaves
    /// resolved markup pieces with the syllable's text and its Normalize form.
    /// </summary>
    private static string ConvertToString(SyllableBase value)
    {
        string[] parts = { StringResolver.ResolveString(1755064185), value.ToString(), StringResolver.ResolveString(1755064128), ((PinyinSyllable)value).Normalize(), StringResolver.ResolveString(1755064153) };
        return string.Concat(parts);
    }

    /// <summary>
    /// The syllable text appears twice, followed by its head, between resolved markup pieces.
    /// </summary>
    private static string ConvertAltReadingToString(SyllableBase value)
    {
        string s = value.ToString();
        string[] parts = { StringResolver.ResolveString(1755064148), s, StringResolver.ResolveString(1755064128), s, StringResolver.ResolveString(1755064125), value.GetHead(), StringResolver.ResolveString(1755064017) };
        return string.Concat(parts);
    }

    /// <summary>
    /// Same twofold layout for a code point. char.ConvertFromUtf32 throws for invalid values, so
    /// arrays from the lookup must hold valid code points.
    /// </summary>
    private static string ConvertToString(int value)
    {
        string s = char.ConvertFromUtf32(value);
        string[] parts = { StringResolver.ResolveString(1755064073), s, StringResolver.ResolveString(1755064128), s, StringResolver.ResolveString(1755064153) };
        return string.Concat(parts);
    }
}
