public sealed class BlockSource
{
}
