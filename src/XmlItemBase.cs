/*
 * An abstract base class that declares no members of its own.
 */
using System;

public abstract class XmlItemBase
{
}
