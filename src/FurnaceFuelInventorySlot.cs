/*
 * Furnace fuel slot. After the manager handles a click, the slot stamps
 * FurnaceManager.instance.inputTime and inputDay with Epoch.Day and Epoch.DayCount, even when the
 * click moved nothing. The slot occupies FurnaceInventoryManager.fuelSlot until it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
public class FurnaceFuelInventorySlot : InventorySlot
{
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {
                                                this.manager.OnSlotClicked(this, leftClicked);


                                                FurnaceManager.instance.inputTime = Epoch.Day;
                                                FurnaceManager.instance.inputDay = Epoch.DayCount;
                                    };
                }
}
private void Start()
{
                FurnaceInventoryManager.fuelSlot = this;
}

private void OnDestroy()
{
                FurnaceInventoryManager.fuelSlot = null;
}

}
