/*
 * Defines the Charcoal item with Id 7 and its ItemIndex data: stackable to 64, damage 1.0, no
 * sharpness or durability, and flagged as fuel.
 */
using Torlelix.Data;

public class Charcoal : ThingItem
{
    public override void SetId(){Id = 7;}
}

public class Charcoal_Data : ItemData
{
    public override ushort Id{get{return 7;}}
    public override string Name{get{return "Charcoal"; }}
    public override string Description{get{return "Charcoal";}}
    public override string TextureName{get{return "charcoal";}}
    public override bool Stackable{get{return true;}}
    public override ushort MaxStackSize{get{return 64;}}
    
    public override float WoodSharpness{get{return 0.0f;}}
    public override float StoneSharpness{get{return 0.0f;}}
    public override float SoilSharpness{get{return 0.0f;}}
    public override float OtherSharpness{get{return 0.0f;}}
    public override float Damage{get{return 1.0f;}}
    
    /// <summary>
    /// Unlike Stick and Torch, which start with 4, a new Charcoal starts with an amount of 1.
    /// </summary>
    public override int defaultAmount{get{return 1;}}
    public override float defaultPercent{get{return 0.0f;}}
    public override ushort defaultDurabCurrent{get{return 0;}}
    public override ushort defaultDurabOriginal{get{return 0;}}
    public override bool IsFuel { get { return true; } }
    /// <summary>
    /// A FuelStrength of 4.0 is more than three times Plank_Oak's 1.2.
    /// </summary>
    public override float FuelStrength { get { return 4.0f; } }
}
