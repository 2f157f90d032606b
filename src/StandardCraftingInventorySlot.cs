/*
 * A crafting input slot. After its manager handles a click, the recipe is checked again so the
 * output slot updates. It adds itself to StandardInventoryManager.inputSlots on Start and removes
 * itself when destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StandardCraftingInventorySlot: InventorySlot {

    public override Action<InventorySlot, bool> onSlotClick
    {
        get
        {
            return (slot, leftClicked) =>
            {
                manager.OnSlotClicked(this, leftClicked);
                StandardInventoryManager.instance.CheckRecipe();
            };
        }
    }

    void Start()
    {
        StandardInventoryManager.inputSlots.Add(this);
    }

    void OnDestroy()
    {
        StandardInventoryManager.inputSlots.Remove(this);
    }
}
