/*
 * A marker attribute with no data that can be applied to any target, more than once.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public sealed class ExportAttribute : Attribute
{
}
