/*
 * One slot of the standard inventory's lower row, which mirrors its data into the hotbar slot at
 * the same render index. On Start each slot takes the next global index and joins both instances
 * and mainSlots. Destroying any of these slots resets the global counter to 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StandardLowerInventorySlot: InventorySlot {

    public static List<StandardLowerInventorySlot> instances = new List<StandardLowerInventorySlot>();
    private static int globalRenderIndex;
    int renderIndex;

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
        renderIndex = globalRenderIndex++;
        instances.Add(this);

        StandardInventoryManager.mainSlots.Add(this);
    }

    void OnDestroy()
    {
        globalRenderIndex = 0;
        instances.Remove(this);
        StandardInventoryManager.mainSlots.Remove(this);
    }

    public override void OnRender()
    {
        // Nothing is mirrored until at least one hotbar slot has registered.
        if (HotbarInventoryManager.slots.Count == 0)
            return;

        HotbarInventoryManager.slots[renderIndex].data = data;
        HotbarInventoryManager.slots[renderIndex].Render();
    }
}
