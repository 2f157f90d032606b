/*
 * Crafting screen manager. It lays out a 3x3 input grid, one output slot and 32 player-inventory
 * slots, and maps each layout character to a slot type. The player-inventory slots are a mirror:
 * Mimic_Fetch fills them from StandardInventoryManager's compressed data when the screen opens,
 * and Mimic_Push writes them back when it closes. Input clicks call CheckRecipe, which asks
 * CraftingEngine for the output, and taking the output calls CycleInputs to use up one of each
 * input. The static slot lists are filled by the slot components themselves.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public class CraftingInventoryManager : InventoryManager
{
/// <summary>
/// Set in OnAwake and read by the slot components. If more than one manager wakes, the last one to
/// wake is the one they use.
/// </summary>
public static CraftingInventoryManager instance;
public static List<CraftingInputInventorySlot> inputSlots = new List<CraftingInputInventorySlot>();
public static List<CraftingStandardInventorySlot> standardSlots = new List<CraftingStandardInventorySlot>();

/// <summary>
/// A new Inventory is built on every read. gridSize 8 x 9 matches the 72 characters below read row
/// by row, and ' ' has no slot type in SetSlotTypes.
/// </summary>
public override Inventory inventory
{
                get
                {
                                Inventory i = new Inventory();

                                i.spacing = new Vector2(4, 4);
                                i.slotSize = new Vector2(32, 32);
                                i.gridSize = new Vector2(8, 9);
                                i.textureSize = new Vector2(30, 30);
                                i.fontSize = 10;
                                i.fontAlignment = TextAnchor.LowerRight;


                                // Rows 0 to 2 hold the 'C' input block in columns 2 to 4. Row 1,
                                // column 6 holds the single 'O' output. Rows 4 to 6 and row 8 hold
                                // 32 'L' slots, and rows 3 and 7 are left blank.
                                i.slots = 
                                            new char[] 
                                            { 
                                                                        ' ', ' ', 'C', 'C', 'C', ' ', ' ', ' ',
                                                                        ' ', ' ', 'C', 'C', 'C', ' ', 'O', ' ',
                                                                        ' ', ' ', 'C', 'C', 'C', ' ', ' ', ' ',
                                                                        ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ',

                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',

                                                }
                                ;

                                return i;
                }
}

public override void SetSlotTypes()
{
                this.AddSlot('C', typeof(CraftingInputInventorySlot));
                this.AddSlot('O', typeof(CraftingOutputInventorySlot));
                this.AddSlot('L', typeof(CraftingStandardInventorySlot));
}

public override void OnInventoryClose()
{


                // The mirrored 'L' slots are written back before the input items are handed to
                // AddInverse, so the returned items are added after the edited inventory has been
                // stored.
                this.Mimic_Push(); 


                // Each input item is returned through AddInverse and its slot is emptied. The
                // output slot is only cleared, not returned.
                foreach (CraftingInputInventorySlot slot in inputSlots)
                {
                                StandardInventoryManager.instance.AddInverse(slot.data);
                                slot.data = null;
                }
                CraftingOutputInventorySlot.instance.data = null;
                this.Render();
}


public override void OnRender()
{
                
}



public override void OnAwake()
{
                instance = this;
}

public override void OnStart()
{
    
}

public override void OnInventoryOpen()
{
                Mimic_Fetch();
}




public void CheckRecipe()
{
                // An empty input slot adds null, so the array has one entry per registered input
                // slot, in registration order, and Process3x3 sees the gaps.
                List<ItemBase> items = new List<ItemBase>();
                foreach(CraftingInputInventorySlot slot in inputSlots)
                {
                                items.Add(slot.data);
                }

                // The result replaces the output slot outright, so any earlier result is dropped.
                CraftingOutputInventorySlot.instance.data = CraftingEngine.Process3x3(items.ToArray());
                this.Render();
}

public void CycleInputs()
{
                foreach (CraftingInputInventorySlot slot in inputSlots)
                {
                                if (slot.isEmpty == true)
                                {
                                                continue;
                                }

                                // Each non-empty input loses one unit. A stack of 3 becomes 2, and
                                // a stack of 1 is set to null rather than left as an item with
                                // amount 0.
                                if (slot.data.amount <= 1)
                                {
                                                slot.data = null;
                                                continue;
                                }


                                slot.data.amount--;
                }

                this.Render();
}

//fill standardslots from the standard inventory
public void Mimic_Fetch()
{
                // The data uses the format Mimic_Push writes. After GZip decompression, each slot
                // is a 2-byte BitConverter length followed by that many serialized bytes, and
                // length 0 means an empty slot. Example: an empty slot followed by a 5-byte item
                // reads as 0 0, then 5 0 and the five bytes, on a little-endian machine.
                byte[] finData = StandardInventoryManager.instance.GetData();
                finData = Bratevan.Compression.GZipCompression.Decompress(finData);

                int byteIndex = 0;
                int slotIndex = 0;
                while (byteIndex < finData.Length)
                {
                                ushort length = System.BitConverter.ToUInt16(finData, byteIndex);
                                byteIndex += 2;

                                byte[] itemData = new byte[length];
                                System.Buffer.BlockCopy(finData, byteIndex, itemData, 0, length);
                                byteIndex += length;

                                ItemBase item = new ItemBase();

                                if (itemData.Length == 0)
                                {
                                                item = null;
                                }
                                else
                                {
                                                item.Deserialize(itemData);
                                }

                                // Records are assigned to standardSlots in list order, so there
                                // may be no more records than registered 'L' slots.
                                standardSlots[slotIndex].data = item;
                                slotIndex += 1;
                }
                this.Render();
}
//push standardslots to the standard inventory
public void Mimic_Push()
{
                List<byte> data = new List<byte>();
                // Every registered slot writes a record, empty or not, so Mimic_Fetch can put
                // items back in the right slots just by counting records.
                for(int i = 0; i < standardSlots.Count; i++)
                {
                                byte[] bytes = new byte[0];

                                if(standardSlots[i].data != null)
                                {
                                                bytes = standardSlots[i].data.Serialize();
                                }


                                // The length is cast to ushort, so one serialized item must stay
                                // within 65535 bytes to be read back.
                                byte[] length = System.BitConverter.GetBytes((ushort)bytes.Length);
                                for (int j = 0; j < length.Length; j++)
                                {
                                                data.Add(length[j]);
                                }

                                for (int j = 0; j < bytes.Length; j++)
                                {
                                                data.Add(bytes[j]);
                                }
                }
                byte[] finData = Bratevan.Compression.GZipCompression.Compress(data.ToArray());

                
                StandardInventoryManager.instance.SetData(finData);
}
}
