/*
 * Declares a blue flower, id 21: not solid but selectable, with strength 0. It is meshed as a
 * crossed shape, both in chunks and as a single-voxel mesh.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Flower_Blue : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 21; } }

	/// <inheritdoc />
	public override string Name { get { return "Flower_Blue Block"; } }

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
	/// Only the four side pairs differ from Flower_Yellow: (0, 2) here against (0, 3) there. PY and
	/// NY are (0, 0) in both.
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 0, PX_Y = 2, NX_X = 0, NX_Y = 2, PY_X = 0, PY_Y = 0, NY_X = 0, NY_Y = 0, PZ_X = 0, PZ_Y = 2, NZ_X = 0, NZ_Y = 2 }; } }

	public override void Draw(Chunk chunk, int x, int y, int z)
	{
		BaseMeshing.Cross(chunk, x, y, z, UVSet);
	}

	/// <summary>
	/// Both draw paths read the same UVSet, so a texture change shows in the chunk mesh and the
	/// standalone mesh alike.
	/// </summary>
	public override void SingleVoxelDraw(Mesh mesh)
	{
		SVBaseMeshing.Cross(mesh, UVSet);
	}
}
