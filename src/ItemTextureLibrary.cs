/*
 * Finds an inspector-assigned texture by name through a static instance set in Awake; returns null
 * when no name matches.
 */
using System;
using UnityEngine;

public class ItemTextureLibrary : MonoBehaviour
{
    private static ItemTextureLibrary instance;
    public Texture2D[] textures;
    private void Awake()
    {
        instance = this;
    }

    public static Texture2D Get(string name)
        => Array.Find(instance.textures, e => e.name == name);
}
