/*
 * A hotbar slot that does nothing on click and reports itself as not interactable. On Start it
 * adds itself to HotbarInventoryManager.slots and takes the manager's override sprite, so that
 * manager's instance must already be set; it removes itself from the list when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class HotbarInventorySlot: InventorySlot {
    
    public override Action<InventorySlot, bool> onSlotClick
    {
        get
        {
            return (slot, leftClicked) =>
            {
               
            };
        }
    }

    public override bool Interactable
    {
        get {
            return false;
        }
    }

    void Start()
    {
        HotbarInventoryManager.slots.Add(this);
        this.GetComponent<Image>().sprite = HotbarInventoryManager.instance.overrideSlotTexture;
    }

    void OnDestroy()
    {
        HotbarInventoryManager.slots.Remove(this);
    }

}
