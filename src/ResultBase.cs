/*
 * Declares an abstract base class with no members of its own, so it cannot be instantiated
 * directly.
 */
using System;

public abstract class ResultBase
{
}
