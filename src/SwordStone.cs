/*
 * Declares Sword_Stone, assigned Id 12 in SetId, and Sword_Stone_Data, which returns Id 12 with
 * fixed strings, no stacking and durability 132.
 */
using UnityEngine;

public class Sword_Stone : ThingItem
{
    public override void SetId()
    {
        Id = 12;
    }
}

public class Sword_Stone_Data : ItemData
{
    public override ushort Id => 12;
    public override string Name => "Stone Sword";
    public override string Description => "Stone Sword";
    public override string TextureName => "sword-stone";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 5.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 132;
    public override ushort defaultDurabOriginal => 132;
}
