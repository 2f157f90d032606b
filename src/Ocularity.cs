/*
 * Shows one OcularMenu at a time. Each button becomes a child of root holding a Button and a Text
 * with its title, placed by order row by row in as many columns as gridSize holds. A button
 * without onClick is shown as a plain label.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Ocularity
{
    public static GameObject root;

    public static void ShowMenu(OcularMenu menu)
    {
        if (root != null) { UnityEngine.Object.Destroy(root); }
        root = null;
        if (menu.buttons.Count == 0) { return; }

        root = new GameObject("Ocularity");
        Vector2 step = menu.cellSize + menu.spacing;
        int columns = Mathf.Max(1, (int)((menu.gridSize.x + menu.spacing.x) / step.x));
        int i = 0;
        foreach (OcularButton button in menu.buttons.OrderBy(b => b.order))
        {
            GameObject obj = CreateButton(button.title, button.onClick, root.transform);
            obj.transform.localPosition = new Vector3(i % columns * step.x, -(i / columns) * step.y, 0);
            i++;
        }
    }

    public static GameObject CreateButton(string title, Action onClick, Transform parent)
    {
        GameObject obj = new GameObject(title);
        obj.transform.SetParent(parent);
        if (onClick != null) { obj.AddComponent<Button>().onClick.AddListener(() => onClick()); }
        GameObject label = new GameObject("Text");
        label.transform.SetParent(obj.transform);
        label.AddComponent<Text>().text = title;
        return obj;
    }
}
