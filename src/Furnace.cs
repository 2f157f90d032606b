/*
 * Declares the unlit furnace, id 9: a solid stone block whose use sends its position to the game
 * server as message 30, the same message FurnaceOn sends.
 */
using System;
using System.Linq;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class Furnace : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 9; } }

	/// <inheritdoc />
	public override string Name { get { return "Furnace Block"; } }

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

	/// <summary>
	/// Sides use (2, 4). FurnaceOn differs only in its sides, (3, 4), and shares the PY (0, 0) and
	/// NY (1, 2) pairs.
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 2, PX_Y = 4, NX_X = 2, NX_Y = 4, PY_X = 0, PY_Y = 0, NY_X = 1, NY_Y = 2, PZ_X = 2, PZ_Y = 4, NZ_X = 2, NZ_Y = 4 }; } }

	public override bool Interactable(int x, int y, int z, ushort placingBlockId)
	{
		// x, y and z are appended in that order, and true is returned once the bytes are handed to
		// Send.
		var pk = new BlitzBit.BlitPacket();
		pk.Append(x);
		pk.Append(y);
		pk.Append(z);

		Network.tcpClient.Send(30, pk.ToArray());
		return true;
	}
}
