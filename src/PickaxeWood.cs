/*
 * Gives Pickaxe_Wood Id 9 via SetId and has Pickaxe_Wood_Data return that id, with constant
 * display text, an unstackable flag, a StoneSharpness of 2.0 and 59 durability.
 */
using UnityEngine;

public class Pickaxe_Wood : ThingItem
{
    public override void SetId()
    {
        Id = 9;
    }
}

public class Pickaxe_Wood_Data : ItemData
{
    public override ushort Id => 9;
    public override string Name => "Wooden Pickaxe";
    public override string Description => "Wooden Pickaxe";
    public override string TextureName => "pickaxe-wood";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 2.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 2.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    /// <summary>
    /// 59 is also the wooden axe's durability, while the wooden spade and sword use 60.
    /// </summary>
    public override ushort defaultDurabCurrent => 59;
    public override ushort defaultDurabOriginal => 59;
}
