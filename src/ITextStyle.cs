/*
 * A marker interface with no members, used only as a type.
 */
using System;

public interface ITextStyle
{
}
