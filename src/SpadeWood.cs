/*
 * Pairs Spade_Wood, which SetId marks as Id 10, with Spade_Wood_Data, which returns Id 10 and the
 * constant text, texture key and tool values.
 */
using UnityEngine;

public class Spade_Wood : ThingItem
{
    public override void SetId()
    {
        Id = 10;
    }
}

public class Spade_Wood_Data : ItemData
{
    public override ushort Id => 10;
    public override string Name => "Wooden Spade";
    public override string Description => "Wooden Spade";
    public override string TextureName => "spade-wood";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 2.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 2.5f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 60;
    /// <summary>
    /// 60 is one more than the 59 of the wooden axe and pickaxe, and the wooden sword also uses 60.
    /// </summary>
    public override ushort defaultDurabOriginal => 60;
}
