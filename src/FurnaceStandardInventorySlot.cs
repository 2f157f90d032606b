/*
 * Player-inventory slot on the furnace screen. Clicks go straight to the manager, and while the
 * slot is alive it is listed in FurnaceInventoryManager.standardSlots, the list the Mimic methods
 * fill and read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FurnaceStandardInventorySlot : InventorySlot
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
                FurnaceInventoryManager.standardSlots.Add(this);
}

private void OnDestroy()
{
                FurnaceInventoryManager.standardSlots.Remove(this);
}

}
