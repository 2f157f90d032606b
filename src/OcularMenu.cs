/*
 * A set of Ocularity buttons laid out in cells of cellSize with spacing inside gridSize. A menu
 * with no buttons hides the menu shown before.
 */
using System.Collections.Generic;
using UnityEngine;

public class OcularMenu
{
    public Vector2 gridSize = new Vector2(256, 512);
    public Vector2 cellSize = new Vector2(256, 48);
    public Vector2 spacing = new Vector2(10, 10);
    public List<OcularButton> buttons = new List<OcularButton>();
}
