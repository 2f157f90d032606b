/*
 * Declares a solid, selectable stone block, id 23, with stone sound, strength 3.5 and the same
 * atlas cell on all six faces.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Bloodstone : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 23; } }

	/// <inheritdoc />
	public override string Name { get { return "Bloodstone Block"; } }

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
	/// 3.5 sits between Ash at 0.5 and Bedrock at 256.
	/// </summary>
	public override float Strength { get { return 3.5f; } }

	/// <summary>
	/// All six X/Y pairs are (1, 6), so every face shows the same cell.
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 1, PX_Y = 6, NX_X = 1, NX_Y = 6, PY_X = 1, PY_Y = 6, NY_X = 1, NY_Y = 6, PZ_X = 1, PZ_Y = 6, NZ_X = 1, NZ_Y = 6 }; } }
}
