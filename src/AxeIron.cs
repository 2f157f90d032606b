/*
 * Declares Axe_Iron, which stores Id 2 through SetId, and Axe_Iron_Data, which reports Id 2 with
 * fixed strings, no stacking and its tool figures.
 */
using UnityEngine;

public class Axe_Iron : ThingItem
{
    public override void SetId()
    {
        Id = 2;
    }
}

public class Axe_Iron_Data : ItemData
{
    public override ushort Id => 2;
    public override string Name => "Iron Axe";
    public override string Description => "Iron Axe";
    public override string TextureName => "axe-iron";

    public override bool Stackable => false;
    public override ushort MaxStackSize => 0;

    // ThingItem stats specific
    public override float WoodSharpness => 2.5f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    /// <summary>
    /// Damage 6.0 sits between the 4.0 of the gold and stone axes and the diamond axe's 7.0, while
    /// WoodSharpness 2.5 is shared with those three.
    /// </summary>
    public override float Damage => 6.0f;

    public override int defaultAmount => 0;
    public override float defaultPercent => 1.0f;
    public override ushort defaultDurabCurrent => 250;
    public override ushort defaultDurabOriginal => 250;
}
