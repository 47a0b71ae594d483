/*
 * Block categories: 0 for non-CJK, then 1 to 10 in declaration order.
 */
namespace Dict
{
	public enum UnihanBlock
	{
		NoneCjk = 0,
		Unified,
		ExtensionA,
		ExtensionB,
		ExtensionC,
		ExtensionD,
		ExtensionE,
		ExtensionF,
		ExtensionG,
		Compatibility,
		CompatibilitySupplement
	}
}
