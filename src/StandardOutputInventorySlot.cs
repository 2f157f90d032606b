/*
 * The crafting output slot, which sets itself as the static instance on Start. A click moves the
 * result to the cursor selector, or adds it to the held stack if they can merge and the total
 * stays at 64 or less. One of each input is then used up and the recipe checked again. If the held
 * stack can't take the result, nothing changes.
 */
using UnityEngine;
using System;

public class StandardOutputInventorySlot: InventorySlot {

    public static StandardOutputInventorySlot instance;

    public override Action<InventorySlot, bool> onSlotClick
    {
        get
        {
            return (slot, leftClicked) =>
            {
                if (slot.isEmpty)
                    return;

                if (InventorySelector.instance.isEmpty)
                {
                    InventorySelector.instance.data = slot.data;
                    slot.data = null;
                }
                else
                {
                    // With 60 held, a result of 4 fits and a result of 5 is refused.
                    if (InventorySelector.instance.CanMerge(slot.data) && 64 - InventorySelector.instance.data.amount >= slot.data.amount)
                    {
                        InventorySelector.instance.data.amount += slot.data.amount;
                        slot.data = null;
                    }
                    else
                    {
                        return;
                    }
                }

                StandardInventoryManager.instance.CycleInputs();
                StandardInventoryManager.instance.CheckRecipe();
            };
        }
    }


    void Start()
    {
        instance = this;
    }
}
