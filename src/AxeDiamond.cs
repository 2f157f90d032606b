/*
 * Pairs Axe_Diamond, whose SetId assigns Id 4, with Axe_Diamond_Data, which returns the same Id 4
 * along with the fixed name, texture key, tool stats and starting durability for that item.
 */
using UnityEngine;

public class Axe_Diamond : ThingItem
{
    public override void SetId()
    {
        // This value matches Axe_Diamond_Data.Id, so changing one without the other breaks that
        // match.
        Id = 4;
    }
}

public class Axe_Diamond_Data : ItemData
{
    public override ushort Id => 4;
    public override string Name => "Diamond Axe";
    public override string Description => "Diamond Axe";
    public override string TextureName => "axe-diamond";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 2.5f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 7.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 1561;
    public override ushort defaultDurabOriginal => 1561;
}
