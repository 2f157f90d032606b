/*
 * Manages the player's inventory screen: an 8 by 9 grid of armor, 2x2 crafting, output, main and
 * lower slots. Main and lower slots share the static mainSlots list. Add and AddInverse fill that
 * list from opposite ends, and GetData and SetData serialize it. Crafting slots feed CheckRecipe,
 * which writes its result into the output slot, and taking the output calls CycleInputs. Closing
 * the inventory moves crafting inputs back into the main slots.
 */
using System.Collections.Generic;
using UnityEngine;
using Bratevan.Compression;


public class StandardInventoryManager : InventoryManager
{
    public static StandardInventoryManager instance;

    /// <summary>
    /// Order follows the slots' Start calls, and GetData and SetData rely on it to match saved
    /// entries to slots.
    /// </summary>
    public static List<InventorySlot> mainSlots = new List<InventorySlot>();
    public static List<StandardCraftingInventorySlot> inputSlots = new List<StandardCraftingInventorySlot>();

    public override Inventory inventory
    {
        get
        {
            Inventory o = new Inventory();

            o.spacing = new Vector2(4, 4);
            o.slotSize = new Vector2(32, 32);
            o.gridSize = new Vector2(8, 9);
            o.textureSize = new Vector2(30, 30);

            o.fontSize = 10;
            o.fontAlignment = TextAnchor.LowerRight;

            // Row by row: A is armor, C crafting, O output, M main and L lower, and spaces are
            // gaps. The eight L slots mirror into the hotbar.
            o.slots = new char[8 * 9]
            {
                'A', ' ', ' ', ' ', ' ', ' ', ' ', ' ',
                'A', ' ', ' ', 'C', 'C', ' ', ' ', ' ',
                'A', ' ', ' ', 'C', 'C', ' ', 'O', ' ',
                'A', ' ', ' ', ' ', ' ', ' ', ' ', ' ',

                'M', 'M', 'M', 'M', 'M', 'M', 'M', 'M',
                'M', 'M', 'M', 'M', 'M', 'M', 'M', 'M',
                'M', 'M', 'M', 'M', 'M', 'M', 'M', 'M',
                ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ',
                
                'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L'
            };

            return o;
        }
    }

    public override bool IsFull()
    {
        foreach (InventorySlot slot in mainSlots)
            if (slot.isEmpty)
                return false;

        return true;
    }

    /// <summary>
    /// Full for iobj only when no slot is empty and no slot can merge it.
    /// </summary>
    public override bool IsFull(ItemBase iobj)
    {
        foreach (InventorySlot slot in mainSlots)
            if (slot.isEmpty)
                return false;

        foreach (InventorySlot slot in mainSlots)
            if (slot.CanMerge(iobj))
                return false;

        return true;
    }

    /// <summary>
    /// Works in two passes. The first merges into existing stacks. The second puts what is left
    /// into the first empty slot, merging again where possible. Anything still left is dropped at
    /// the player's head as a floating item.
    /// </summary>
    public override void Add(ItemBase iobj)
    {
        foreach (InventorySlot slot in mainSlots)
        {
            if (iobj == null)
                break;

            if (slot.isEmpty == false)
                if (slot.CanMerge(iobj))
                    iobj = slot.Merge(iobj);
        }

        foreach (InventorySlot slot in mainSlots)
        {
            if (iobj == null)
                break;

            if (slot.isEmpty)
            {
                slot.data = iobj;
                iobj = null;
            }
            else
            {
                if (slot.CanMerge(iobj))
                    iobj = slot.Merge(iobj);
            }
        }

        if (iobj != null)
            EffectManager.SpawnFloatingItem(PlayerRef.head.position, iobj, PlayerRef.head.forward * 4, 2.0f);

        Render();
    }

    /// <summary>
    /// Same as Add, but it scans from the end of mainSlots, so items fill the last slots first.
    /// </summary>
    public override void AddInverse(ItemBase iobj)
    {
        for (int i = mainSlots.Count - 1; i >= 0; i--)
        {
            InventorySlot slot = mainSlots[i];

            if (iobj == null)
                break;

            if (slot.isEmpty == false)
                if (slot.CanMerge(iobj))
                    iobj = slot.Merge(iobj);
        }

        for (int i = mainSlots.Count - 1; i >= 0; i--)
        {
            InventorySlot slot = mainSlots[i];

            if (iobj == null)
                break;

            if (slot.isEmpty)
            {
                slot.data = iobj;
                iobj = null;
            }
            else
            {
                if (slot.CanMerge(iobj))
                    iobj = slot.Merge(iobj);
            }
        }

        if (iobj != null)
            EffectManager.SpawnFloatingItem(PlayerRef.head.position, iobj, PlayerRef.head.forward * 4, 2.0f);

        Render();
    }

    public override void SetSlotTypes()
    {
        AddSlot('A', typeof(StandardArmorInventorySlot));
        AddSlot('C', typeof(StandardCraftingInventorySlot));
        AddSlot('O', typeof(StandardOutputInventorySlot));
        AddSlot('M', typeof(StandardMainInventorySlot));
        AddSlot('L', typeof(StandardLowerInventorySlot));
    }

    public override void OnInventoryClose()
    {
        // Empty inputs pass null, which AddInverse skips. The output is cleared, not added.
        foreach (StandardCraftingInventorySlot slot in inputSlots)
        {
            instance.AddInverse(slot.data);
            slot.data = null;
        }
        StandardOutputInventorySlot.instance.data = null;

        Render();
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

    public void CheckRecipe()
    {
        List<ItemBase> data = new List<ItemBase>();

        foreach (StandardCraftingInventorySlot slot in inputSlots)
            data.Add(slot.data);

        // Inputs are passed in inputSlots order, with null for each empty slot.
        StandardOutputInventorySlot.instance.data = CraftingEngine.Process2x2(data.ToArray());

        Render();
    }

    public void CycleInputs()
    {
        // Takes one from each non-empty input; a stack of 1 is emptied.
        foreach (StandardCraftingInventorySlot slot in inputSlots)
        {
            if (slot.isEmpty)
                continue;

            if (slot.data.amount <= 1)
            {
                slot.data = null;
            }
            else
            {
                slot.data.amount -= 1;
            }
        }

        Render();
    }

    /// <summary>
    /// Before compression, each main slot writes a 2-byte length in the platform's byte order, then
    /// that many serialized bytes; an empty slot writes length 0. On little-endian, an empty slot
    /// and a 5-byte item give 0,0 then 5,0 and the 5 bytes.
    /// </summary>
    public byte[] GetData()
    {
        List<byte> data = new List<byte>();

        for (int i = 0; i < mainSlots.Count; i++)
        {
            byte[] itemData = new byte[0];

            if (mainSlots[i].data != null)
                itemData = mainSlots[i].data.Serialize();


            byte[] size = System.BitConverter.GetBytes((ushort)itemData.Length);

            for (int j = 0; j < size.Length; j++)
                data.Add(size[j]);
            for (int j = 0; j < itemData.Length; j++)
                data.Add(itemData[j]);
        }

        return GZipCompression.Compress(data.ToArray());
    }

    /// <summary>
    /// Reads entries until the buffer ends and gives the nth entry to mainSlots[n]; a length of 0
    /// empties that slot.
    /// </summary>
    public void SetData(byte[] data)
    {
        data = GZipCompression.Decompress(data);

        int offset = 0;
        int index = 0;

        while(offset < data.Length)
        {
            ushort size = System.BitConverter.ToUInt16(data, offset); offset += 2;

            byte[] itemData = new byte[size];
            System.Buffer.BlockCopy(data, offset, itemData, 0, size);
            
            offset += size;

            ItemBase iobj = new ItemBase();
            if (itemData.Length == 0)
                iobj = null;
            else
                iobj.Deserialize(itemData);

            mainSlots[index].data = iobj;
            index++;
        }

        Render();
    }
}
