/*
 * Player-inventory slot on the chest screen that is listed in ChestInventoryManager.standardSlots
 * while it exists. A Shift click sends the slot's item the other way from the chest slots, through
 * ChestIsFull and ChestAdd, and then the click goes on to the manager. Without Shift, the click
 * goes only to the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChestStandardInventorySlot : InventorySlot
{
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {



                                                if (Input.GetKey(KeyCode.LeftShift))
                                                {
                                                                // Any failed guard returns before the slot or the
                                                                // chest changes, and the manager is not told about
                                                                // the click.
                                                                if (slot.isEmpty == true)//empty
                                                                {
                                                                                return;
                                                                }



                                                                if (InventorySelector.instance.isFull == true)//is full
                                                                {
                                                                                return;
                                                                }

                                                                
                                                                // Room is checked for this particular item, so
                                                                // whether the move is allowed can depend on what the
                                                                // item is.
                                                                if (ChestInventoryManager.ChestIsFull(slot.data) == true)
                                                                {
                                                                                return;
                                                                }

                                                                
                                                                ChestInventoryManager.ChestAdd(slot.data);
                                                                // The slot is cleared only after ChestAdd took the
                                                                // item, and Render redraws the grid so the empty
                                                                // slot shows.
                                                                slot.data = null;
                                                                this.manager.Render();
                                                }



                                                // A completed Shift move also reaches this call, so
                                                // the manager handles a click on a slot that is now
                                                // empty.
                                                this.manager.OnSlotClicked(this, leftClicked);
                                    };
                }
}
private void Start()
{
                // The slot is registered here and removed in OnDestroy, keeping standardSlots
                // limited to live slots in Start order.
                ChestInventoryManager.standardSlots.Add(this);
}

private void OnDestroy()
{
                ChestInventoryManager.standardSlots.Remove(this);
}

}
