/*
 * Defines item Id 6 as a stackable fuel. Coal sets the id, and Coal_Data reports it with stacks of
 * up to 64, no tool sharpness, zero durability and a fuel strength of 4.
 */
using UnityEngine;

public class Coal : ThingItem
{
    public override void SetId()
    {
        Id = 6;
    }
}

public class Coal_Data : ItemData
{
    public override ushort Id => 6;
    public override string Name => "Coal";
    public override string Description => "Coal";
    public override string TextureName => "coal";

    public override bool Stackable => true;
    public override ushort MaxStackSize => 64;

    // ThingItem stats specific
    public override float WoodSharpness => 0.0f;
    public override float StoneSharpness => 0.0f;
    public override float SoilSharpness => 0.0f;
    public override float OtherSharpness => 0.0f;
    public override float Damage => 1.0f;

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the upper bound, so each read yields 2
    /// or 3. Because the property is expression-bodied, every access rolls again.
    /// </summary>
    public override int defaultAmount => UnityEngine.Random.Range(2, 4);
    public override float defaultPercent => 0.0f;
    public override ushort defaultDurabCurrent => 0;
    public override ushort defaultDurabOriginal => 0;

    // fuel
    public override bool IsFuel => true;
    public override float FuelStrength => 4;
}
