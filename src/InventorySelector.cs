/*
 * The stack carried between clicks, drawn at the cursor the way a slot draws its item.
 */
using System;
using UnityEngine;

public class InventorySelector : InventorySlot
{
    public static InventorySelector instance;

    public bool isFull { get { return data != null; } }

    public override Action<InventorySlot, bool> onSlotClick
    {
        get { return (slot, leftClicked) => { }; }
    }

    protected override void Awake()
    {
        instance = this;
        base.Awake();
    }

    void Update()
    {
        transform.position = Input.mousePosition;
    }
}
