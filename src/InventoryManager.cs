/*
 * Builds and runs one inventory screen. Start builds a slot object under rootObject for every
 * non-blank character of inventory.slots, of the slot class SetSlotTypes registered for it, named
 * "<manager type> Slot <grid index>". Once the slots have started, rootObject is hidden and
 * OnLateStart runs. Clicks move stacks between a slot and the InventorySelector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class InventoryManager : MonoBehaviour
{
    public GameObject rootObject;

    List<InventorySlot> slots = new List<InventorySlot>();
    Dictionary<char, Type> slotTypes = new Dictionary<char, Type>();
    int lateFrames;

    public abstract Inventory inventory { get; }
    public abstract void SetSlotTypes();
    public abstract void OnInventoryClose();
    public abstract void OnRender();
    public abstract void OnAwake();
    public abstract void OnStart();
    public virtual void OnInventoryOpen() { }
    public virtual void OnLateStart() { }

    protected void AddSlot(char slotChar, Type slotType)
    {
        slotTypes[slotChar] = slotType;
    }

    void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        SetSlotTypes();
        Inventory inv = inventory;
        int width = (int)inv.gridSize.x;
        rootObject.SetActive(true);
        for (int i = 0; i < inv.slots.Length; i++)
        {
            if (inv.slots[i] == ' ')
                continue;
            GameObject o = new GameObject(GetType().Name + " Slot " + i);
            o.transform.SetParent(rootObject.transform);
            o.transform.localPosition = new Vector3(i % width * (inv.slotSize.x + inv.spacing.x), -(i / width) * (inv.slotSize.y + inv.spacing.y), 0);
            o.AddComponent<Image>();
            InventorySlot slot = (InventorySlot)o.AddComponent(slotTypes[inv.slots[i]]);
            slot.manager = this;
            slot.icon.transform.localScale = new Vector3(inv.textureSize.x / inv.slotSize.x, inv.textureSize.y / inv.slotSize.y, 1);
            slot.block.transform.localScale = new Vector3(inv.textureSize.x, inv.textureSize.y, inv.textureSize.x);
            slot.label.fontSize = inv.fontSize;
            slot.label.alignment = inv.fontAlignment;
            o.AddComponent<Button>().onClick.AddListener(slot.Click);
            slots.Add(slot);
        }
        OnStart();
    }

    /// <summary>
    /// The slots built in Start run their own Start before the next frame's Update, so the second
    /// LateUpdate comes after all of them.
    /// </summary>
    void LateUpdate()
    {
        if (lateFrames++ != 1)
            return;
        rootObject.SetActive(false);
        Render();
        OnLateStart();
    }

    public void Focus()
    {
        OnInventoryOpen();
        Render();
    }

    /// <summary>
    /// A stack still held by the selector goes back to the player's inventory after this screen
    /// has handed its slots back.
    /// </summary>
    public void OnClose()
    {
        OnInventoryClose();
        ItemBase held = InventorySelector.instance.data;
        InventorySelector.instance.data = null;
        if (held != null)
            StandardInventoryManager.instance.AddInverse(held);
    }

    /// <summary>
    /// Left click swaps the whole stacks of slot and selector, or merges the held stack into a
    /// matching one. Right click takes half of the slot's stack into an empty selector, or puts
    /// one of the held stack into an empty or matching slot.
    /// </summary>
    public void OnSlotClicked(InventorySlot slot, bool leftClicked)
    {
        if (!slot.Interactable)
            return;
        InventorySelector selector = InventorySelector.instance;
        if (leftClicked)
        {
            if (!slot.isEmpty && !selector.isEmpty && slot.CanMerge(selector.data))
            {
                selector.data = slot.Merge(selector.data);
            }
            else
            {
                ItemBase held = selector.data;
                selector.data = slot.data;
                slot.data = held;
            }
        }
        else if (selector.isEmpty)
        {
            if (!slot.isEmpty)
                Move(ref slot.data, ref selector.data, (slot.data.amount + 1) / 2);
        }
        else if (slot.isEmpty || slot.CanMerge(selector.data))
        {
            Move(ref selector.data, ref slot.data, Math.Min(1, selector.data.amount));
        }
        Render();
    }

    static void Move(ref ItemBase from, ref ItemBase to, int count)
    {
        if (to == null)
        {
            to = new ItemBase();
            from.CopyValuesTo(to);
        }
        to.amount += count;
        from.amount -= count;
        if (from.amount <= 0)
            from = null;
    }

    public void Render()
    {
        foreach (InventorySlot slot in slots)
            slot.Render();
        OnRender();
        InventorySelector.instance.Render();
    }

    public void Clear()
    {
        foreach (InventorySlot slot in slots)
            slot.data = null;
        Render();
    }

    public virtual bool IsFull()
    {
        return slots.TrueForAll(s => !s.isEmpty);
    }

    public virtual bool IsFull(ItemBase item)
    {
        return slots.TrueForAll(s => !s.isEmpty && !s.CanMerge(item));
    }

    public virtual void Add(ItemBase item)
    {
        Put(item, slots);
    }

    public virtual void AddInverse(ItemBase item)
    {
        List<InventorySlot> reversed = new List<InventorySlot>(slots);
        reversed.Reverse();
        Put(item, reversed);
    }

    void Put(ItemBase item, List<InventorySlot> order)
    {
        foreach (InventorySlot slot in order)
            if (item != null && !slot.isEmpty && slot.CanMerge(item))
                item = slot.Merge(item);
        foreach (InventorySlot slot in order)
            if (item != null && slot.isEmpty)
            {
                slot.data = item;
                item = null;
            }
        if (item != null)
            EffectManager.SpawnFloatingItem(PlayerRef.head.position, item, PlayerRef.head.forward * 4, 2.0f);
        Render();
    }
}
