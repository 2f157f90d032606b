using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

/// <summary>
/// A block that signals a entity spawn location.
/// </summary>
public class PassiveEntitySpawn_Cow : EntityBlockBase
{
	/// <inheritdoc />
	public override ushort Id { get { return 32; } }

	/// <inheritdoc />
	public override string Name { get { return "PassiveEntitySpawn_Cow Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Other; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Unknown; } }

	/// <inheritdoc />
	public override bool Erodable { get { return false; } }

	/// <inheritdoc />
	public override bool Flamable { get { return false; } }

	/// <inheritdoc />
	public override bool Solid { get { return false; } }

	/// <inheritdoc />
	public override bool Selectable { get { return false; } }

	/// <inheritdoc />
	public override bool CanBePlacedOn { get { return true; } }

	/// <inheritdoc />
	public override bool Extendable { get { return false; } }
}
