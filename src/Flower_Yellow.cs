/*
 * Declares a yellow flower, id 22, which matches Flower_Blue in every flag, strength and draw
 * path; only the id, name and side cell differ.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Flower_Yellow : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 22; } }

	/// <inheritdoc />
	public override string Name { get { return "Flower_Yellow Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Soil; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Grass; } }

	/// <inheritdoc />
	public override bool Erodable { get { return false; } }

	/// <inheritdoc />
	public override bool Flamable { get { return false; } }

	/// <inheritdoc />
	public override bool Solid { get { return false; } }

	/// <inheritdoc />
	public override bool Selectable { get { return true; } }

	/// <inheritdoc />
	public override bool CanBePlacedOn { get { return true; } }

	/// <inheritdoc />
	public override bool Extendable { get { return false; } }

	public override float Strength { get { return 0f; } }

	/// <summary>
	/// Sides use (0, 3); PY and NY are (0, 0).
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 0, PX_Y = 3, NX_X = 0, NX_Y = 3, PY_X = 0, PY_Y = 0, NY_X = 0, NY_Y = 0, PZ_X = 0, PZ_Y = 3, NZ_X = 0, NZ_Y = 3 }; } }

	/// <summary>
	/// Draws the crossed shape into the chunk at this position; SingleVoxelDraw builds the same
	/// shape into a lone Mesh from the same UVSet.
	/// </summary>
	public override void Draw(Chunk chunk, int x, int y, int z)
	{
		BaseMeshing.Cross(chunk, x, y, z, UVSet);
	}

	public override void SingleVoxelDraw(Mesh mesh)
	{
		SVBaseMeshing.Cross(mesh, UVSet);
	}
}
