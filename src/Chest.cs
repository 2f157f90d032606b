/*
 * Declares the chest, id 7: a solid wooden block whose PY and NY faces use a different cell from
 * its other four faces. Using it sends the block's position to the game server; it opens no menu
 * locally.
 */
using System;
using System.Linq;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Chest : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 7; } }

	/// <inheritdoc />
	public override string Name { get { return "Chest Block"; } }

	/// <inheritdoc />
	public override BlockType Type { get { return BlockType.Wood; } }

	/// <inheritdoc />
	public override SoundType Sound { get { return SoundType.Wood; } }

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

	/// <inheritdoc />
	public override float Strength { get { return 3; } }

	/// <summary>
	/// IsFuel is true and FuelStrength is 0, the same pair that CraftingTable uses.
	/// </summary>
	public override bool IsFuel { get { return true; } }

	public override float FuelStrength { get { return 0f; } }

	/// <summary>
	/// Four faces use (0, 4), and the PY and NY pairs use (0, 5).
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 0, PX_Y = 4, NX_X = 0, NX_Y = 4, PY_X = 0, PY_Y = 5, NY_X = 0, NY_Y = 5, PZ_X = 0, PZ_Y = 4, NZ_X = 0, NZ_Y = 4 }; } }

	public override bool Interactable(int x, int y, int z, ushort placingBlockId)
	{
		// Appends x, y and z in that order and sends the bytes as message id 24; Furnace uses 30
		// with the same layout. Returns true without waiting for any reply.
		var pk = new BlitzBit.BlitPacket();
		pk.Append(x);
		pk.Append(y);
		pk.Append(z);

		Network.tcpClient.Send(24, pk.ToArray());
		return true;
	}
}
