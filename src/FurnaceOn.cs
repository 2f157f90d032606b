/*
 * Declares the lit furnace, id 10, which matches Furnace except for its side cell and its
 * collected item. Using it sends the same message 30, and collecting it yields a Furnace block
 * item.
 */
using System;
using System.Linq;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class FurnaceOn : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 10; } }

	/// <inheritdoc />
	public override string Name { get { return "FurnaceOn Block"; } }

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
	public override bool Extendable { get { return false; } }

	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 3, PX_Y = 4, NX_X = 3, NX_Y = 4, PY_X = 0, PY_Y = 0, NY_X = 1, NY_Y = 2, PZ_X = 3, PZ_Y = 4, NZ_X = 3, NZ_Y = 4 }; } }

	public override bool Interactable(int x, int y, int z, ushort placingBlockId)
	{
		var pk = new BlitzBit.BlitPacket();
		pk.Append(x);
		pk.Append(y);
		pk.Append(z);

		// Same message id and x, y, z layout as Furnace, so the server gets the same request from
		// either furnace state.
		Network.tcpClient.Send(30, pk.ToArray());
		return true;
	}

	public override ItemBase CollectResult()
	{
		// Block id 9 is Furnace's Id, so collecting a lit furnace yields a Furnace item, not block
		// 10.
		return new BlockItem(BlockId.Furnace, 1);
	}
}
