/// <summary>
/// Inventory kinds; Give stores Standard as a byte StorageType.
/// </summary>
public enum InventoryType
{
	Standard,
	Chest,
	Crafting,
	Furnace
}
