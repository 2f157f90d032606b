/*
 * Slot of the 3x3 crafting input grid. Each click is handled by the manager first, and then
 * CheckRecipe recomputes the output from the changed grid. The slot stays in
 * CraftingInventoryManager.inputSlots from Start until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CraftingInputInventorySlot : InventorySlot
{
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {
                                                this.manager.OnSlotClicked(this, leftClicked);
                                                CraftingInventoryManager.instance.CheckRecipe();
                                    };
                }
}
private void Start()
{
                CraftingInventoryManager.inputSlots.Add(this);
}

private void OnDestroy()
{
                CraftingInventoryManager.inputSlots.Remove(this);
}

}
