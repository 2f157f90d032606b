/*
 * Declares the crafting table, id 8: a solid wooden block with separate cells on its PY and NY
 * faces. Using it opens the crafting inventory locally and sends no server message.
 */
using System;
using Torlelix.Chunks;
using Torlelix.Core;
using Torlelix.Meshing;
using UnityEngine;

public class CraftingTable : BlockData
{
	/// <inheritdoc />
	public override ushort Id { get { return 8; } }

	/// <inheritdoc />
	public override string Name { get { return "CraftingTable Block"; } }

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

	public override bool IsFuel { get { return true; } }

	public override float FuelStrength { get { return 0f; } }

	/// <summary>
	/// Four faces use (1, 4), PY uses (1, 5) and NY uses (4, 2).
	/// </summary>
	public override MeshUVSet UVSet { get { return new MeshUVSet() { PX_X = 1, PX_Y = 4, NX_X = 1, NX_Y = 4, PY_X = 1, PY_Y = 5, NY_X = 4, NY_Y = 2, PZ_X = 1, PZ_Y = 4, NZ_X = 1, NZ_Y = 4 }; } }

	public override bool Interactable(int x, int y, int z, ushort placingBlockId)
	{
		// Chest and Furnace send their position to the server, but this only opens the menu
		// through the shared InventoryMenuController instance. It ignores x, y, z and
		// placingBlockId.
		InventoryMenuController.instance.OpenMenu(InventoryType.Crafting);

		return true;
	}
}
