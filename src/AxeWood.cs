/*
 * Gives Id 0 to Axe_Wood through SetId and has Axe_Wood_Data return Id 0, together with fixed
 * strings, no stacking, a WoodSharpness of 1.9 and 59 durability.
 */
using UnityEngine;

public class Axe_Wood : ThingItem
{
    public override void SetId()
    {
        Id = 0;
    }
}

public class Axe_Wood_Data : ItemData
{
    public override ushort Id => 0;
    public override string Name => "Wooden Axe";
    public override string Description => "Wooden Axe";
    public override string TextureName => "axe-wood";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 1.9f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 3.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 59;
    public override ushort defaultDurabOriginal => 59;
}
