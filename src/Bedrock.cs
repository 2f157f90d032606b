/*
 * Declares bedrock, id 26: a solid, selectable stone block with stone sound and one atlas cell on
 * every face.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Bedrock : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 26; } }

	/// <inheritdoc />
	public override string Name { get { return "Bedrock Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Stone; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Stone; } }

	/// <inheritdoc />
	public override bool Erodable { get { return false; } }

	/// <inheritdoc />
	public override bool Flamable { get { return false; } }

	/// <inheritdoc />
	public override bool Solid { get { return true; } }

	/// <inheritdoc />
	public override bool Selectable { get { return true; } }

	/// <inheritdoc />
	public override bool CanBePlacedOn { get { return false; } }

	/// <inheritdoc />
	public override bool Extendable { get { return true; } }

	/// <summary>
	/// 256 is the highest strength shown; Bloodstone has 3.5, Chest 3 and Ash 0.5.
	/// </summary>
	public override float Strength { get { return 256; } }

	/// <summary>
	/// All six pairs are (3, 2). Lava uses (3, 1) and Ash uses (3, 3) in the same column.
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 3, PX_Y = 2, NX_X = 3, NX_Y = 2, PY_X = 3, PY_Y = 2, NY_X = 3, NY_Y = 2, PZ_X = 3, PZ_Y = 2, NZ_X = 3, NZ_Y = 2 }; } }
}
