/*
 * Supplies the text a property grid shows for ValueHolder and TextHolder values while keeping the
 * expandable behaviour of ExpandableObjectConverter. Each holder maps to one of two resolved
 * strings, chosen by whether it currently holds anything.
 */
using System;
using System.ComponentModel;
using System.Globalization;

sealed class ExpandableValueConverter : ExpandableObjectConverter
{
    public ExpandableValueConverter()
    {
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
    {
        // Claiming string conversion routes string requests to ConvertTo below; every other
        // destination type is left to the base converter.
        return destType == typeof(string) || base.CanConvertTo(context, destType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
        if (destType == typeof(string))
        {
            ValueHolder valueHolder = value as ValueHolder;
            if (valueHolder != null)
            {
                // A held object that is not null selects the first resolved string, and null
                // selects the second.
                if (valueHolder.GetValue() != null)
                {
                    return StringResolver.ResolveString(1755090245);
                }
                return StringResolver.ResolveString(1755090257);
            }
            TextHolder textHolder = value as TextHolder;
            if (textHolder != null)
            {
                // Text counts as present only when it is neither null nor empty, so "" gives the
                // same result as null.
                if (!string.IsNullOrEmpty(textHolder.GetText()))
                {
                    return StringResolver.ResolveString(1755090245);
                }
                return StringResolver.ResolveString(1755090257);
            }
        }
        // Non-string targets and values of any other type, null included, get the base converter's
        // result.
        return base.ConvertTo(context, culture, value, destType);
    }
}
