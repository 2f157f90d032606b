/*
 * Declares lava, id 29: it is not solid or selectable and uses the water sound. The liquid mesher
 * draws it, with one atlas cell on every face.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Lava : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 29; } }

	/// <inheritdoc />
	public override string Name { get { return "Lava Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Other; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Water; } }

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

	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 3, PX_Y = 1, NX_X = 3, NX_Y = 1, PY_X = 3, PY_Y = 1, NY_X = 3, NY_Y = 1, PZ_X = 3, PZ_Y = 1, NZ_X = 3, NZ_Y = 1 }; } }

	public override void Draw(Chunk chunk, int x, int y, int z)
	{
		// Meshing goes to BasicLiquid with this block's UVSet and Id plus the fixed value 0.32f,
		// so a change to Id or UVSet changes what the liquid mesh receives.
		BaseMeshing.BasicLiquid(chunk, x, y, z, UVSet, Id, 0.32f);
	}
}
