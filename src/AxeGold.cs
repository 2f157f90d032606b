/*
 * Defines item Id 3. Axe_Gold sets that id, and Axe_Gold_Data returns it with the display strings,
 * an unstackable flag, wood-only sharpness and 32 for both durability defaults.
 */
using UnityEngine;

public class Axe_Gold : ThingItem
{
    public override void SetId()
    {
        Id = 3;
    }
}

public class Axe_Gold_Data : ItemData
{
    public override ushort Id => 3;
    public override string Name => "Gold Axe";
    public override string Description => "Gold Axe";
    public override string TextureName => "axe-gold";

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
    /// 32 is the lowest durability of the five axes here: wood has 59, stone 132, iron 250 and
    /// diamond 1561.
    /// </summary>
    public override ushort defaultDurabCurrent => 32;
    public override ushort defaultDurabOriginal => 32;
}
