/*
 * Shows one message box at a time under root: a title, a message and an OK button, or Yes and No
 * buttons for a question. A press closes the box, then runs the answer's action.
 */
using System;
using UnityEngine;

public static class PopupManager
{
    public static GameObject root;

    public static void Popup(string title, string content)
    {
        Open(title, content);
        AddButton("OK", () => { });
    }

    public static void YesNoPopup(string title, string content, Action onYes, Action onNo)
    {
        Open(title, content);
        AddButton("Yes", onYes);
        AddButton("No", onNo);
    }

    private static void Open(string title, string content)
    {
        if (root != null) { UnityEngine.Object.Destroy(root); }
        root = new GameObject("Popup");
        Ocularity.CreateButton(title, null, root.transform);
        Ocularity.CreateButton(content, null, root.transform);
    }

    private static void AddButton(string title, Action onClick)
    {
        GameObject popup = root;
        Ocularity.CreateButton(title, () => { UnityEngine.Object.Destroy(popup); onClick(); }, popup.transform);
    }
}
