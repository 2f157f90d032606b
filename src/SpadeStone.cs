/*
 * Binds Id 14 to Spade_Stone through SetId and to Spade_Stone_Data, which supplies that id, fixed
 * strings, no stacking, soil-only sharpness and 132 durability.
 */
using UnityEngine;

public class Spade_Stone : ThingItem
{
    public override void SetId()
    {
        Id = 14;
    }
}

public class Spade_Stone_Data : ItemData
{
    public override ushort Id => 14;
    public override string Name => "Stone Spade";
    public override string Description => "Stone Spade";
    public override string TextureName => "spade-stone";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 0.0f;
    /// <summary>
    /// SoilSharpness 3.0 compares with the wooden spade's 2.0. Damage 3.5 exceeds the stone
    /// pickaxe's 3.0 but not the stone sword's 5.0.
    /// </summary>
    public override float SoilSharpness => 3.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 3.5f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 132;
    public override ushort defaultDurabOriginal => 132;
}
