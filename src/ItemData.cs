/*
 * Base item definition whose virtual properties supply the defaults that item classes override: id
 * 404, stacks of up to 64, and no sharpness, damage, light or fuel value.
 */
using UnityEngine;

public class ItemData
{
    public virtual ushort Id
    {
        get { return 404; }
    }

    public virtual string Name
    {
        get { return "Unknown Item"; }
    }

    public virtual string Description
    {
        get { return "Unknown Item"; }
    }

    public virtual string TextureName
    {
        get { return "Unknown Item"; }
    }

    public virtual bool Stackable
    {
        get { return true; }
    }

    /// <summary>
    /// The furnace fuel bar also scales fuel counts against 64.
    /// </summary>
    public virtual ushort MaxStackSize
    {
        get { return 64; }
    }

    public virtual float WoodSharpness
    {
        get { return 0f; }
    }

    public virtual float StoneSharpness
    {
        get { return 0f; }
    }

    public virtual float SoilSharpness
    {
        get { return 0f; }
    }

    public virtual float OtherSharpness
    {
        get { return 0f; }
    }

    public virtual float Damage
    {
        get { return 0f; }
    }

    public virtual int defaultAmount
    {
        get { return 0; }
    }

    public virtual float defaultPercent
    {
        get { return 0f; }
    }

    public virtual ushort defaultDurabCurrent
    {
        get { return 0; }
    }

    public virtual ushort defaultDurabOriginal
    {
        get { return 0; }
    }

    public virtual bool isLight
    {
        get { return false; }
    }

    public virtual float lightRange
    {
        get { return 0f; }
    }

    public virtual string lightColor
    {
        get { return ""; }
    }

    /// <summary>
    /// InteractOnHit and InteractOverride return false and InteractOnMiss does nothing, so an item
    /// that overrides none of them adds no interaction.
    /// </summary>
    public virtual bool InteractOnHit(ItemBase item, Vector3 digPos, Vector3 placePos)
    {
        return false;
    }

    public virtual void InteractOnMiss(ItemBase item)
    {
        
    }

    public virtual bool InteractOverride(ItemBase item)
    {
        return false;
    }

    public virtual ItemBase SmeltResult()
    {
        // The same ash that FurnaceFunctions.GetResult falls back to.
        return new BlockItem(BlockId.Ash);
    }

    public virtual bool IsFuel
    {
        get { return false; }
    }

    public virtual float FuelStrength
    {
        get { return 0f; }
    }
}
