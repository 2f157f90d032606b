/*
 * Declares ash, id 19: a solid soil-type block with sand sound, strength 0.5 and one atlas cell on
 * all faces. Its collect result is null.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Ash : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 19; } }

	/// <inheritdoc />
	public override string Name { get { return "Ash Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Soil; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Sand; } }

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
	/// This is the lowest strength among the solid blocks here: 0.5, against 3 for Chest and 256
	/// for Bedrock.
	/// </summary>
	public override float Strength { get { return 0.5f; } }

	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 3, PX_Y = 3, NX_X = 3, NX_Y = 3, PY_X = 3, PY_Y = 3, NY_X = 3, NY_Y = 3, PZ_X = 3, PZ_Y = 3, NZ_X = 3, NZ_Y = 3 }; } }

	/// <summary>
	/// Returns null instead of an item. Bloodstone and Bedrock do not override this and keep the
	/// inherited result.
	/// </summary>
	public override ItemBase CollectResult()
	{
		return null;
	}
}
