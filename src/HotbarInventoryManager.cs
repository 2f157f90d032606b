/*
 * Drives the one-row, eight-slot hotbar. It defines the layout, tracks the selected index from
 * scroll, bracket and number keys, moves a highlight over that slot, and exposes the selected item
 * for placing, use, damage and dropping. Hotbar slots only mirror data. Changes are written to
 * StandardLowerInventorySlot.instances at the same index, and rendering StandardInventoryManager
 * makes the lower slots copy their data back into the hotbar.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotbarInventoryManager : InventoryManager
{
    public static HotbarInventoryManager instance;
    /// <summary>
    /// Each HotbarInventorySlot adds itself here on Start and removes itself when destroyed;
    /// indexPointer indexes into this list.
    /// </summary>
    public static List<HotbarInventorySlot> slots = new List<HotbarInventorySlot>();

    public Transform highlight;
    public Sprite overrideSlotTexture;

    /// <summary>
    /// Selected slot index. The scroll and bracket keys wrap it within 0 to slots.Count-1.
    /// </summary>
    int indexPointer;

    /// <summary>
    /// Built fresh on every get: an 8 by 1 grid of 32 pixel slots with 4 pixel spacing. Each cell
    /// is marked 'H', which SetSlotTypes maps to HotbarInventorySlot.
    /// </summary>
    public override Inventory inventory
    {
        get
        {
            Inventory o = new Inventory();

            o.spacing = new Vector2(4, 4);
            o.slotSize = new Vector2(32, 32);
            o.gridSize = new Vector2(8, 1);
            o.textureSize = new Vector2(30, 30);

            o.fontSize = 10;
            o.fontAlignment = TextAnchor.LowerRight;

            o.slots = new char[8]
            {
                'H', 'H', 'H', 'H', 'H', 'H', 'H', 'H'
            };

            return o;
        }
    }

    public override void SetSlotTypes()
    {
        AddSlot('H', typeof(HotbarInventorySlot));
    }

    public override void OnInventoryClose()
    {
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

    public override void OnLateStart()
    {
        // RenderHighlight indexes slots, and that list stays empty until the slots' Start methods
        // have run.
        rootObject.SetActive(true);

        Invoke("RenderHighlight", 0.2f);
    }

    void Update()
    {
        // No hotbar input is handled while the cursor is visible, as it is during loading.
        if (Cursor.visible)
            return;
        

        // Scrolling up or pressing [ moves the pointer down one index and scrolling down or ]
        // moves it up, wrapping at both ends. With 8 slots, 0 minus one becomes 7 and 7 plus one
        // becomes 0.
        if (Input.GetKeyDown(KeyCode.LeftBracket) || Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            indexPointer -= 1;
            if (indexPointer < 0)
                indexPointer = slots.Count - 1;
            if (indexPointer > (slots.Count - 1))
                indexPointer = 0;
            RenderHighlight();
        }
        else if (Input.GetKeyDown(KeyCode.RightBracket) || Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            indexPointer += 1;
            if (indexPointer < 0)
                indexPointer = slots.Count - 1;
            if (indexPointer > (slots.Count - 1))
                indexPointer = 0;
            RenderHighlight();
        }

        // Number keys select in reverse index order: 1 picks index 7 and 8 picks index 0.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            indexPointer = 7; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            indexPointer = 6; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            indexPointer = 5; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            indexPointer = 4; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            indexPointer = 3; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            indexPointer = 2; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            indexPointer = 1; Render(); RenderHighlight();
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            indexPointer = 0; Render(); RenderHighlight();
        }

        // Q throws the selected item from the head, forward at speed 4, and then empties its slot.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            if (GetSelected() == null)
                return;

            EffectManager.SpawnFloatingItem(PlayerRef.head.position, GetSelected(), PlayerRef.head.forward * 4, 2.0f);

            ClearSelected();
        }
    }
    void RenderHighlight()
    {
        highlight.position = slots[indexPointer].gameObject.transform.position;
    }

    /// <summary>
    /// Returns the selected block's Id, or -1 when the slot is empty or holds a non-block item.
    /// </summary>
    public int GetPlacingId()
    {
        if (slots[indexPointer].data == null)
            return -1;
        if (!slots[indexPointer].data.IsBlock)
            return -1;

        return slots[indexPointer].data.Id;
    }

    /// <summary>
    /// Takes amount from a selected block stack and leaves items alone. A stack at 0 or below is
    /// cleared in the matching lower slot. Rendering the standard inventory pushes the change back
    /// to the hotbar.
    /// </summary>
    public void LowerSelected(int amount)
    {
        if (slots[indexPointer].data == null)
            return;
        if (!slots[indexPointer].data.IsBlock)
            return;

        slots[indexPointer].data.amount -= amount;
        if (slots[indexPointer].data.amount <= 0)
            StandardLowerInventorySlot.instances[indexPointer].data = null;

        StandardInventoryManager.instance.Render();
    }

    /// <summary>
    /// Same as LowerSelected, but only for non-block items.
    /// </summary>
    public void LowerItem(int amount)
    {
        if (slots[indexPointer].data == null)
            return;
        if (slots[indexPointer].data.IsBlock)
            return;

        slots[indexPointer].data.amount -= amount;
        if (slots[indexPointer].data.amount <= 0)
            StandardLowerInventorySlot.instances[indexPointer].data = null;

        StandardInventoryManager.instance.Render();
    }

    public ItemBase GetSelected()
    {
        return slots[indexPointer].data;
    }

    /// <summary>
    /// Never returns less than 1. Empty slots, blocks and items with Damage below 1 all give 1; for
    /// example, Damage 0.5 gives 1 and Damage 3 gives 3.
    /// </summary>
    public float GetSelectedDamage()
    {
        if (slots[indexPointer].isEmpty)
            return 1;

        if (slots[indexPointer].data.IsBlock)
            return 1;

        if (slots[indexPointer].data.Damage < 1.0f)
            return 1;

        return slots[indexPointer].data.Damage;
    }

    public void ClearSelected()
    {
        StandardLowerInventorySlot.instances[indexPointer].data = null;
        StandardInventoryManager.instance.Render();
    }

    /// <summary>
    /// Damage the item that is currently selected.
    /// </summary>
    /// <param name="amount">How much to damage the item</param>
    public void DamageItem(int amount)
    {
        if (slots[indexPointer].data == null)
            return;
        if (slots[indexPointer].data.IsBlock)
            return;


        // Durability drops by amount cast to ushort. At 0 the lower slot is cleared; otherwise
        // percent becomes remaining over original, so 30 of 120 gives 0.25.
        slots[indexPointer].data.durabCurrent -= (ushort)amount;

        if (slots[indexPointer].data.durabCurrent <= 0)
        {
            StandardLowerInventorySlot.instances[indexPointer].data = null;
        }
        else
        {
            slots[indexPointer].data.percent = ((float)slots[indexPointer].data.durabCurrent / slots[indexPointer].data.durabOriginal);
        }

    }

    
}
