/*
 * Combinable variant flags; All and AllVariants hold the same value.
 */
using System;

[Flags]
public enum CharacterVariant
{
	Traditional = 1,
	Simplified = 2,
	Semantic = 4,
	All = Traditional | Simplified | Semantic,
	AllVariants = Traditional | Simplified | Semantic,
}
