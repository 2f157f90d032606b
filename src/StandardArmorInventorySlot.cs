/*
 * An armor slot whose clicks go unchanged to its manager's OnSlotClicked.
 */
using UnityEngine;
using System;

public class StandardArmorInventorySlot: InventorySlot {

    public override Action<InventorySlot, bool> onSlotClick
    {
        get
        {
            return (slot, leftClicked) =>
            {
                manager.OnSlotClicked(this, leftClicked);
            };
        }
    }
}
