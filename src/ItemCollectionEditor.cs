/*
 * Collection editor that creates ListColumn objects for new entries and labels each column by
 * combining the base display text with its caption in a resolved format string.
 */
using System;
using System.ComponentModel.Design;

sealed class ItemCollectionEditor : CollectionEditor
{
    public ItemCollectionEditor(Type type) : base(type)
    {
    }

    protected override Type CreateCollectionItemType()
    {
        return typeof(ListColumn);
    }

    protected override string GetDisplayText(object value)
    {
        ListColumn column = value as ListColumn;
        // Values that are not ListColumn objects, and columns without a caption, keep the base
        // display text.
        if (column == null || string.IsNullOrEmpty(column.GetCaption()))
        {
            return base.GetDisplayText(value);
        }
        return string.Format(StringResolver.ResolveString(1755090293), base.GetDisplayText(value), column.GetCaption());
    }
}
