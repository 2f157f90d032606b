/*
 * Serializable layout settings for an inventory grid: spacing, slot, grid and texture sizes, label
 * font, and slot characters.
 */
using UnityEngine;

[System.Serializable]
public class Inventory {
    public Vector2 spacing;
    public Vector2 slotSize;
    public Vector2 gridSize;
    public Vector2 textureSize;
    public int fontSize;
    public TextAnchor fontAlignment;
    public char[] slots;
}
