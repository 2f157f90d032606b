/*
 * Links Sword_Wood, given Id 11 by SetId, to Sword_Wood_Data, which reports Id 11, constant text
 * and texture key, no stacking and 60 durability.
 */
using UnityEngine;

public class Sword_Wood : ThingItem
{
    public override void SetId()
    {
        Id = 11;
    }
}

public class Sword_Wood_Data : ItemData
{
    public override ushort Id => 11;
    public override string Name => "Wooden Sword";
    public override string Description => "Wooden Sword";
    public override string TextureName => "sword-wood";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    /// <summary>
    /// Damage 4.0 is the highest of the wooden items here, ahead of the axe's 3.0, the spade's 2.5
    /// and the pickaxe's 2.0. Every sharpness value is 0.
    /// </summary>
    public override float Damage => 4.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 60;
    public override ushort defaultDurabOriginal => 60;
}
