/// <summary>
/// Numeric block ids as ushort constants, so they can serve as switch cases; Air is 0 and ids are
/// not listed in numeric order.
/// </summary>
public static class BlockId
{

	/// <summary>
	/// Fallback ids for unrecognised blocks and entity blocks; both lie far above the regular 0 to
	/// 34 range.
	/// </summary>
	public const ushort Unknown = 404;
    public const ushort UnknownEntityBlock = 4042;


	/// <summary>
	/// Spawner block ids run 30 to 34 and are separate from the entity indices 0 to 5 that Summon
	/// uses.
	/// </summary>
	public const ushort HostileEntitySpawn_Zombie = 33;
	public const ushort HostileEntitySpawn_HellZombie = 34;
	public const ushort PassiveEntitySpawn_Pig = 30;
	public const ushort PassiveEntitySpawn_Chicken = 31;
	public const ushort PassiveEntitySpawn_Cow = 32;
	public const ushort Bloodstone = 23;
	public const ushort Lava = 29;
	public const ushort Air = 0;
	public const ushort Ash = 19;
	public const ushort Bedrock = 26;
	public const ushort Cactus = 27;
	public const ushort Chest = 7;
	public const ushort Cobble = 4;
	public const ushort CraftingTable = 8;
	public const ushort Dirt = 1;
	public const ushort Flower_Blue = 21;
	public const ushort Flower_Yellow = 22;
	public const ushort Furnace = 9;
	public const ushort FurnaceOn = 10;
	public const ushort Grass = 2;
	public const ushort Leaves_Birch = 16;
	public const ushort Leaves_Oak = 17;
	public const ushort Leaves_Spruce = 18;
	public const ushort Log_Birch = 12;
	public const ushort Log_Oak = 11;
	public const ushort Log_Spruce = 14;
	public const ushort Mushroom_Brown = 24;
	public const ushort Mushroom_Red = 25;
	public const ushort Plank_Oak = 15;
	public const ushort Sand = 5;
	public const ushort Sandstone = 28;
	public const ushort Stone = 6;
	public const ushort TorchBlock = 20;
	public const ushort Water = 3;

	/// <summary>
	/// Extra ids outside the regular run; the three coloured test lights extend 56 with a trailing
	/// digit.
	/// </summary>
	public const ushort CobbleR					= 44;
	public const ushort StoneR						= 444;
	public const ushort TestLight					= 56;
	public const ushort TestLightRed				= 561;
	public const ushort TestLightGreen				= 562;
	public const ushort TestLightBlue				= 563;

}
