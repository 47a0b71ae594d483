/*
 * Declares an abstract base class with no members, which cannot be instantiated directly.
 */
using System;

public abstract class SettingBase
{
}
