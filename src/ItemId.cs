/// <summary>
/// Numeric item ids as ushort constants. Unknown is 404, the same value as the unknown block id,
/// and the listed ids leave gaps, such as 13, with no constant.
/// </summary>
public static class ItemId
{
	public const ushort Unknown = 404;

	public const ushort Stick				= 5;
	public const ushort Torch				= 8;

	public const ushort Charcoal			= 7;
	public const ushort Coal				= 6;

	public const ushort Axe_Diamond		= 4;
	public const ushort Axe_Gold			= 3;
	public const ushort Axe_Iron			= 2;
	public const ushort Axe_Stone			= 1;
	public const ushort Axe_Wood			= 0;
	public const ushort Pickaxe_Stone		= 15;
	public const ushort Pickaxe_Wood		= 9;
	public const ushort Spade_Stone		= 14;
	public const ushort Spade_Wood			= 10;
	public const ushort Sword_Stone		= 12;
	public const ushort Sword_Wood			= 11;
}
