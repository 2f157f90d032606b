/*
 * Default recipe with no patterns and no output, so CraftingEngine never matches it; recipes
 * override these properties.
 */
using UnityEngine;

public class Recipe
{
    /// <summary>
    /// _ and A to D all default to -1, the empty-slot code.
    /// </summary>
    public int _ = -1;
    public virtual int A
    {
        get { return -1; }
    }
    public virtual int B
    {
        get { return -1; }
    }
    public virtual int C
    {
        get { return -1; }
    }
    public virtual int D
    {
        get { return -1; }
    }
    public virtual Pattern pattern3x3
    {
        get { return null; }
    }
    public virtual Pattern pattern2x2
    {
        get { return null; }
    }
    public virtual ItemBase output
    {
        get { return null; }
    }
}
