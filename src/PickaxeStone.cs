/*
 * Couples Pickaxe_Stone, which SetId gives Id 15, with Pickaxe_Stone_Data, which returns Id 15
 * plus fixed strings, no stacking and stone-only sharpness.
 */
using UnityEngine;

public class Pickaxe_Stone : ThingItem
{
    public override void SetId()
    {
        Id = 15;
    }
}

public class Pickaxe_Stone_Data : ItemData
{
    public override ushort Id => 15;
    public override string Name => "Stone Pickaxe";
    public override string Description => "Stone Pickaxe";
    public override string TextureName => "pickaxe-stone";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    /// <summary>
    /// StoneSharpness 5.0 is two and a half times the wooden pickaxe's 2.0, and each other
    /// sharpness field here is 0.
    /// </summary>
    public override float StoneSharpness => 5.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 3.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    /// <summary>
    /// Both durability defaults are 132, matching the stone axe, spade and sword.
    /// </summary>
    public override ushort defaultDurabCurrent => 132;
    public override ushort defaultDurabOriginal => 132;
}
