/*
 * A main inventory slot that passes clicks to its manager. Between Start and destroy it belongs to
 * StandardInventoryManager.mainSlots, which is used for adding, fullness checks and saving.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StandardMainInventorySlot: InventorySlot {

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


    void Start()
    {
        StandardInventoryManager.mainSlots.Add(this);
    }

    void OnDestroy()
    {
        StandardInventoryManager.mainSlots.Remove(this);
    }
}
