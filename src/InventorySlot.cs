/*
 * One cell of an inventory screen. Awake adds the children that show the item: an Image for
 * things, a mesh for blocks and a Text for the amount or the durability.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class InventorySlot : MonoBehaviour
{
    public ItemBase data;
    public InventoryManager manager;
    public Image icon;
    public Text label;
    public GameObject block;
    Mesh mesh;

    public bool isEmpty { get { return data == null; } }

    public abstract Action<InventorySlot, bool> onSlotClick { get; }

    public virtual bool Interactable { get { return true; } }

    public virtual void OnRender() { }

    protected virtual void Awake()
    {
        icon = Child("Icon").AddComponent<Image>();
        label = Child("Amount").AddComponent<Text>();
        block = Child("Block");
        mesh = new Mesh();
        block.AddComponent<MeshFilter>().mesh = mesh;
        block.AddComponent<MeshRenderer>().material = BlockRenderer.material;
    }

    GameObject Child(string name)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(transform);
        return o;
    }

    /// <summary>
    /// Called by the slot's Button; a click while the right mouse button is held is a right click.
    /// </summary>
    public void Click()
    {
        onSlotClick(this, !Input.GetMouseButton(1));
    }

    public bool CanMerge(ItemBase item)
    {
        return data.CanMerge(item);
    }

    /// <summary>
    /// Adds as much of item as fits under maxStackSize; returns the rest, or null when all fitted.
    /// </summary>
    public ItemBase Merge(ItemBase item)
    {
        TakeFrom(item, data.maxStackSize);
        return item.amount > 0 ? item : null;
    }

    public void TakeFrom(ItemBase item, int maxAmount)
    {
        int moved = Math.Min(item.amount, maxAmount - data.amount);
        data.amount += moved;
        item.amount -= moved;
    }

    public void Render()
    {
        icon.gameObject.SetActive(data != null && data.isTexture);
        block.SetActive(data != null && !data.isTexture);
        mesh.Clear();
        label.text = "";
        if (data != null)
        {
            if (data.isTexture)
            {
                Texture2D texture = data.GetTexture();
                icon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);
                icon.sprite.name = texture.name;
            }
            else
            {
                data.AsignMesh(mesh);
                mesh.RecalculateNormals();
            }
            if (data.stackable)
                label.text = data.amount.ToString();
            else if (data.percent > 0f)
                label.text = Mathf.RoundToInt(data.percent * 100f) + "%";
        }
        OnRender();
    }
}
