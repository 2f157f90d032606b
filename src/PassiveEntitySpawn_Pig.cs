/// <summary>
/// A block that signals a entity spawn location.
/// </summary>
public class PassiveEntitySpawn_Pig : EntityBlockBase
{
	/// <summary>
	/// Ids run from 30 to 34 across the spawn-marker blocks: Pig 30, Chicken 31, Cow 32, Zombie 33
	/// and HellZombie 34.
	/// </summary>
	public override ushort Id { get { return 30; } }

	public override string Name { get { return "PassiveEntitySpawn_Pig Block"; } }

	public override BlockType Type { get { return BlockType.Other; } }

	public override SoundType Sound { get { return SoundType.Unknown; } }

	public override bool Erodable { get { return false; } }

	public override bool Flamable { get { return false; } }

	/// <summary>
	/// Solid, Selectable and Extendable are false and CanBePlacedOn is true, the same flags as the
	/// other spawn markers and Lava.
	/// </summary>
	public override bool Solid { get { return false; } }

	public override bool Selectable { get { return false; } }

	public override bool CanBePlacedOn { get { return true; } }

	public override bool Extendable { get { return false; } }
}
