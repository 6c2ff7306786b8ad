/*
 * Item bit flags, each a single bit, so they can be combined. For example, FLAG_LOOT |
 * FLAG_STORABLE is 0x0C.
 */
namespace Belsavel.Items
{
	public static class ItemFlags
	{
        public const int FLAG_LOOT = 0x00000004;
        public const int FLAG_STORABLE = 0x00000008;
        public const int FLAG_NONSELLABLE = 0x00800000;
	}
}
