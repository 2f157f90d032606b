/*
 * Crafting output slot. A click moves the whole result to the InventorySelector, then uses up one
 * of each input and recomputes the recipe. A click on an empty output does nothing. The static
 * instance set in Start is where the manager writes each new result.
 */
using UnityEngine;
using UnityEngine.UI;
public class CraftingOutputInventorySlot : InventorySlot
{
public static CraftingOutputInventorySlot instance;
public override System.Action<InventorySlot, bool> onSlotClick
{
                get
                {
                                return (InventorySlot slot, bool leftClicked) =>
                                {
                                                if(slot.isEmpty == true)
                                                {
                                                                return;
                                                }


                                                // An empty selector simply takes the stack. A
                                                // matching stack merges only if all of it fits under
                                                // 64. Example: a selector holding 60 and a result of
                                                // 4 merge to 64, while a result of 5 is refused and
                                                // no inputs are used up.
                                                if(InventorySelector.instance.isEmpty == true)
                                                {
                                                                InventorySelector.instance.data = slot.data;
                                                                slot.data = null;
                                                }
                                                else if(InventorySelector.instance.CanMerge(slot.data) == true && 64 - InventorySelector.instance.data.amount >= slot.data.amount)
                                                {
                                                                InventorySelector.instance.data.amount += slot.data.amount;
                                                                slot.data = null;
                                                }
                                                else
                                                {
                                                                return;
                                                }


                                                // Inputs are used up only after a successful take,
                                                // and CheckRecipe has to follow so the output
                                                // matches the reduced grid.
                                                CraftingInventoryManager.instance.CycleInputs();
                                                CraftingInventoryManager.instance.CheckRecipe();
                                };
                }
}

private void Start()
{
                instance = this;
}

}
