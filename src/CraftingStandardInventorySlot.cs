/*
 * Player-inventory slot on the crafting screen. Clicks go straight to the manager. From Start
 * until OnDestroy the slot is listed in CraftingInventoryManager.standardSlots, which the Mimic
 * methods read and fill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CraftingStandardInventorySlot : InventorySlot
{
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {
                                                this.manager.OnSlotClicked(this, leftClicked);
                                    };
                }
}
private void Start()
{
                CraftingInventoryManager.standardSlots.Add(this);
}

private void OnDestroy()
{
                CraftingInventoryManager.standardSlots.Remove(this);
}

}
