/*
 * Couples Axe_Stone, given Id 1 by SetId, with Axe_Stone_Data, which returns Id 1 and constant
 * name, texture, sharpness, damage and durability values.
 */
using UnityEngine;

public class Axe_Stone : ThingItem
{
    public override void SetId()
    {
        // Axe_Stone_Recipe's output is a new Axe_Stone, the class that assigns this id.
        Id = 1;
    }
}

public class Axe_Stone_Data : ItemData
{
    public override ushort Id => 1;
    public override string Name => "Stone Axe";
    public override string Description => "Stone Axe";
    public override string TextureName => "axe-stone";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 2.5f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 4.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    /// <summary>
    /// 132 is also the durability of the stone pickaxe, spade and sword.
    /// </summary>
    public override ushort defaultDurabCurrent => 132;
    public override ushort defaultDurabOriginal => 132;
}
