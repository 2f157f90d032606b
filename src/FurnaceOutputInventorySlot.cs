/*
 * Furnace output slot. A click on an empty output never reaches the manager. Any other click is
 * passed on as a left click, whichever button was used. The slot holds
 * FurnaceInventoryManager.outputSlot from Start until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
public class FurnaceOutputInventorySlot : InventorySlot
{
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {
                                                if (slot.isEmpty == true)
                                                {
                                                                return;
                                                }

                                                this.manager.OnSlotClicked(this, true);
                                };
                }
}


private void Start()
{
                FurnaceInventoryManager.outputSlot = this;
}

private void OnDestroy()
{
                FurnaceInventoryManager.outputSlot = null;
}

}
